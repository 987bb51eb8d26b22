namespace UI
{
    /// <summary>
    /// A notice as the server lists it; isNew is kept on the device.
    /// </summary>
    public class NoticeData
    {
        public int id;
        public string noticeHeader;
        public string noticeContent;
        public bool isNew;
    }
}
