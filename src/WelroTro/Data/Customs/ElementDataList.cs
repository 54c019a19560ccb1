/*
 * Holds the block element table as a lazily created singleton: the first GetInstance call reads
 * the CSV through WelrotroCSVFile and turns each row after the header into an ElementData. Lookups
 * then scan that array in file order, by ID or by block category. GetBlockForElement copies an
 * element's fields into a fresh BlockData, and GetPetSkillToBlockData uses it to turn a pet
 * skill's colour into a block.
 */
using System;
using WelroTro.Data.CharacterData;

namespace WelroTro.Data.Customs
{
    /// <summary>
    /// Block element table, loaded once from Element_Data.csv.
    /// </summary>
    public class ElementDataList
    {
        private string CSVName = "Element_Data.csv";

        private ElementData[] elementList;

        private ElementDataList()
        {
            InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        }

        private static ElementDataList _instance = null;

        public static ElementDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new ElementDataList();
            }
            return _instance;
        }

        private void InitData(string data)
        {
            if (data.Equals(string.Empty))
            {
                WelrotroLog.Debug("ElementDataList  InitData : Data initialization failed!");
                elementList = new ElementData[0];
                return;
            }

            // Line endings are first brought to a single \r, so files saved with \r\n, \n or \r
            // all split into the same rows.
            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");

            string[] elements = data.Split('\r');

            // One slot per row after the header, and blank rows leave null slots. Example:
            // "head\r\nA\r\nB\r\n" splits into four parts, giving three slots with 0 and 1 filled
            // and 2 left null.
            elementList = new ElementData[elements.Length - 1];

            //第一行是注释，所以要从1开始
            for (int i = 1; i < elements.Length; i++)
            {
                if (elements[i] == string.Empty)
                {
                    continue;
                }
                elementList[i - 1] = new ElementData(elements[i]);
            }
        }

        public ElementData GetElementForID(int elementID)
        {
            for (int i = 0; i < elementList.Length; i++)
            {
                // The null test skips slots left by blank rows; when IDs repeat, the first one in
                // file order wins.
                if (elementList[i] != null && elementList[i].ID == elementID)
                {
                    return elementList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// A new block of this element; a non-empty imageName replaces the element's image.
        /// </summary>
        public BlockData GetBlockForElement(ElementData element, string imageName = "")
        {
            // A new BlockData is built on every call, so changing the returned block never touches
            // the element.
            BlockData data = new BlockData();
            data.elementID = element.ID;
            data.category = element.category;
            data.LinkCategory = element.LinkCategory;
            data.changeColor = element.changeColor;
            data.isColorKey = element.isColorKey;
            data.imageName = imageName == string.Empty ? element.imageName : imageName;
            return data;
        }

        /// <summary>
        /// A pet skill's block: a block of the skill's colour, shown with the skill's effect image.
        /// </summary>
        public BlockData GetPetSkillToBlockData(CharacterSkillData skillData)
        {
            // The skill's colour name goes through BlockColorType to a block category. The first
            // element of that category in file order supplies the block, with skillEffect as its
            // image, and null comes back when no element matches.
            BlockData.BlockCategory category = new BlockColorType(BlockColorType.nameToColor(skillData.colour)).toBlockCategory();
            for (int i = 0; i < elementList.Length; i++)
            {
                if (elementList[i] != null && elementList[i].category == category)
                {
                    return GetBlockForElement(elementList[i], skillData.skillEffect);
                }
            }
            return null;
        }
    }
}
