/*
 * Serves block attachment rows. The private constructor loads the table on first use, and InitData
 * turns each line into an AttachmentData. GetAttachForID finds one row by ID, and
 * GetBlockAttachForAttach turns a row into the block's attachment data.
 */
namespace WelroTro.Data.Customs
{
    /// <summary>
    /// Block attachment table, loaded once from Attachment_Data.csv.
    /// </summary>
    public class AttachmentDataList
    {
        private string CSVName = "Attachment_Data.csv";

        private AttachmentData[] attachmentList;

        private AttachmentDataList()
        {
            InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        }

        private static AttachmentDataList _instance = null;

        public static AttachmentDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new AttachmentDataList();
            }
            return _instance;
        }

        private void InitData(string data)
        {
            // An empty file leaves an empty array, so every lookup then returns null.
            if (data.Equals(string.Empty))
            {
                WelrotroLog.Debug("AttachmentDataList  InitData : Data initialization failed!");
                attachmentList = new AttachmentData[0];
                return;
            }

            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");

            string[] elements = data.Split('\r');

            // One slot per line after the header; a blank line leaves its slot null, so slot i - 1
            // always matches line i. The text "h\nA\n\nB\n" splits into h, A, empty, B, empty and
            // gives the array A, null, B, null.
            attachmentList = new AttachmentData[elements.Length - 1];

            //第一行是注释，所以要从1开始
            for (int i = 1; i < elements.Length; i++)
            {
                if (elements[i] == string.Empty)
                {
                    continue;
                }
                attachmentList[i - 1] = new AttachmentData(elements[i]);
            }
        }

        public AttachmentData GetAttachForID(int attachID)
        {
            for (int i = 0; i < attachmentList.Length; i++)
            {
                // Null slots from blank lines are skipped, and the first matching ID wins.
                if (attachmentList[i] != null && attachmentList[i].ID == attachID)
                {
                    return attachmentList[i];
                }
            }
            return null;
        }

        public BlockAttachmentData GetBlockAttachForAttach(AttachmentData attachment)
        {
            // Builds a new object each call holding only category and healthValue, so changing the
            // block's health leaves the table row as it was.
            BlockAttachmentData data = new BlockAttachmentData();
            data.category = attachment.category;
            data.healthValue = attachment.healthValue;
            return data;
        }
    }
}
