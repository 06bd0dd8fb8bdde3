/*
 * Holds one equipment side-attribute as an attribute type paired with an unsigned value, and
 * builds lists of such pairs from rows of a tab-separated text table, reading one column per
 * attribute.
 */
using System.Collections.Generic;

namespace GameCore
{
    //--------------------------------------------------------------
    // 装备附带属性数据项 文本文件地数据项与文本文件的结构对应
    //--------------------------------------------------------------
    public class EffectItem
    {
        public EAttribute nAttrType;            //属性类型
        public uint  dwEffectValue;        //属性值

        public EffectItem()
        {

        }

        public EffectItem(EAttribute nAttr, uint dwValue)
        {
            nAttrType = nAttr;
            dwEffectValue = dwValue;
        }
    }
    //---------------------------------------------------------------------
    // 通过解析装备附带属性读取表的每一行数据，生成装备附带属性读取表数据项
    //---------------------------------------------------------------------
    public class EffectDataReader
    {               


        /// <summary>
        /// Reads the column named strAttr on row nLineNum as an unsigned 32-bit value through the
        /// out parameter, tags it with nAttrType and appends it to oList. Each call adds exactly
        /// one item, so a caller builds a row's list by calling once per attribute column.
        /// </summary>
        public static void ReadAttr(OBBENOR.TxtTabFile table, 
                                    int nLineNum, 
                                    List<EffectItem> oList, 
                                    string strAttr, 
                                    EAttribute nAttrType)
        {
            EffectItem item = new EffectItem();

            item.nAttrType = nAttrType;

            table.GetUInt32(nLineNum, strAttr, 0, out item.dwEffectValue);

            oList.Add(item);
        }
    }
}
