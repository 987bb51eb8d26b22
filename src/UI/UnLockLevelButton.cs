/*
 * Unlocks the selected level for its cost. A click, which is ignored while an unlock animation
 * plays, queues the purchase, pays the cost and tells the server the diamond balance after
 * payment. CostSuccess then records analytics, counts an activity step, plays a sound and starts
 * the unlock animation. EndAnimation clears the lock, marks the level new and lets clicks through
 * again.
 */
using UnityEngine;

namespace UI {
    public class UnLockLevelButton : MonoBehaviour {
        public LevelInfo levelInfo;
        public UILabel labNeedStarNum;
        public UILabel costLabel;
        public UISprite costIcon;

        private LevelData levelData;
        private void OnEnable() {
            UpdateInfo();
        }

        public void UpdateInfo() {
            levelData = GameData.selectedLevel;
            // Stars still needed: 30 required and 22 owned shows 8. The value can be negative once
            // enough stars are owned.
            labNeedStarNum.text = (levelData.lockNeedStarNum - GameData.allStarCount).ToString();
            levelData.unLockCost.UpdateIcon(costIcon);
            levelData.unLockCost.UpdateLabel(costLabel);
        }

        public void OnClick() {
            if (GameData.isPlayAnimation) {
                return ;
            }
            levelData = GameData.selectedLevel;

            GameAnalytics.EventAnaytics("Button_Click_UnLock_Level");

            DiamondBuyQueue.instance.AddBuyLevel(levelData.unLockCost.value, this);

            levelData.unLockCost.Cost(gameObject, delegate(bool ondone1) {
                // The balance sent is the current diamond count minus the cost.
                Interface.UnlockCheckpoint(levelData.seasonIndex, levelData.levelIndex, GameData.diamondCount - levelData.unLockCost.value, delegate(bool ondone2) {
                    CostSuccess();
                });
            });
        }

        public void CostSuccess() {
            GameAnalytics.BuyPropAnaytics("UnLock_Level_" + levelData.seasonIndex + "_" + levelData.levelIndex, levelData.unLockCost.type, levelData.unLockCost.value);

            // Flattens the level to one number at 6 levels per season: season 2, level 3 gives 15.
            ActivityCenterController.instance.ActivityRequiremntCountChange(ActivityRequirementType.UnlockLevel, levelData.seasonIndex * 6 + levelData.levelIndex);

            SoundManager.instance.PlayBuySuccess();
            levelData.unLockCost.ShowSuccess();
            StartAnimation();
        }

        public void StartAnimation() {
            // Set before the animation, so OnClick returns early until EndAnimation clears it.
            GameData.isPlayAnimation = true;
            MenuRootController.instance.SetUnClickLayer();
            levelInfo.ShowUnLockAnimation();
        }

        public void EndAnimation() {
            // The chained assignment updates both levelData and the entry in GameData.seasonDatas.
            levelData.isLock = GameData.seasonDatas[levelData.seasonIndex].levelDatas[levelData.levelIndex].isLock = false;
            levelData.isNew = GameData.seasonDatas[levelData.seasonIndex].levelDatas[levelData.levelIndex].isNew = true;
            GameData.isPlayAnimation = false;
            MenuRootController.instance.SetClickLayer();
        }
    }
}
