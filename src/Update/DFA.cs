using System.Collections.Generic;
using UnityEngine;

namespace Gallanix.Update
{
    /// <summary>
    /// The sensitive-word filter: Load reads the word list (Resources/SensitiveWords, one word a line) into a
    /// character tree; FilterWords masks every listed word in a text with '*'.
    /// </summary>
    public static class DFA
    {
        class Node
        {
            public Dictionary<char, Node> next = new Dictionary<char, Node>();
            public bool isEnd;
        }

        static Node root = new Node();

        public static void Load()
        {
            root = new Node();
            TextAsset words = Resources.Load<TextAsset>("SensitiveWords");
            foreach (string line in words.text.Split('\n'))
            {
                string word = line.Trim().ToLowerInvariant();
                if (word.Length == 0)
                {
                    continue;
                }
                Node node = root;
                foreach (char c in word)
                {
                    if (!node.next.TryGetValue(c, out Node child))
                    {
                        node.next[c] = child = new Node();
                    }
                    node = child;
                }
                node.isEnd = true;
            }
        }

        /// <summary>
        /// The text with each listed word (the longest match at each place, any case) replaced by '*'s;
        /// hasBadWord tells whether any was found.
        /// </summary>
        public static string FilterWords(string text, out bool hasBadWord)
        {
            hasBadWord = false;
            char[] result = text.ToCharArray();
            string lower = text.ToLowerInvariant();
            for (int start = 0; start < lower.Length; start++)
            {
                Node node = root;
                int matchEnd = -1;
                for (int i = start; i < lower.Length && node.next.TryGetValue(lower[i], out node); i++)
                {
                    if (node.isEnd)
                    {
                        matchEnd = i;
                    }
                }
                for (int i = start; i <= matchEnd; i++)
                {
                    result[i] = '*';
                    hasBadWord = true;
                }
            }
            return new string(result);
        }
    }
}
