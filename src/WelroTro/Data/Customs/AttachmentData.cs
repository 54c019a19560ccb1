using System;

namespace WelroTro.Data.Customs
{
    /// <summary>
    /// One row of Attachment_Data.csv: ID; category (a BlockAttachmentData.AttachmentCategory
    /// name); health value.
    /// </summary>
    public class AttachmentData
    {
        public int ID;
        public BlockAttachmentData.AttachmentCategory category;
        public int healthValue;

        public AttachmentData(string row)
        {
            string[] contens = row.Split(';');
            ID = int.Parse(contens[0]);
            category = (BlockAttachmentData.AttachmentCategory)Enum.Parse(typeof(BlockAttachmentData.AttachmentCategory), contens[1]);
            healthValue = int.Parse(contens[2]);
        }
    }
}
