using System;

namespace WelroTro.Data.Customs
{
    /// <summary>
    /// One row of Element_Data.csv: ID; category; link category; change colour (0/1); colour key
    /// (0/1); image name. Categories are BlockData.BlockCategory names.
    /// </summary>
    public class ElementData
    {
        public int ID;
        public BlockData.BlockCategory category;
        public BlockData.BlockCategory LinkCategory;
        public bool changeColor;
        public bool isColorKey;
        public string imageName;

        public ElementData(string row)
        {
            string[] contens = row.Split(';');
            ID = int.Parse(contens[0]);
            category = (BlockData.BlockCategory)Enum.Parse(typeof(BlockData.BlockCategory), contens[1]);
            LinkCategory = (BlockData.BlockCategory)Enum.Parse(typeof(BlockData.BlockCategory), contens[2]);
            changeColor = contens[3] == "1";
            isColorKey = contens[4] == "1";
            imageName = contens[5];
        }
    }
}
