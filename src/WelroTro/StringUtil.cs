/*
 * Splits a string on a multi-character separator by recursion: each call cuts off the text before
 * the next separator and passes the rest on, together with a copy of the pieces found so far that
 * is one slot longer.
 */
using System;
using System.Collections.Generic;

namespace WelroTro
{
    public class StringUtil
    {
        #region 按分隔字符分割字符串
        //返回结果存放在一个数组内
        public static string[] StringSplit(string strSource, string strSplit)
        {
            // If the separator never occurs, the result is a one-element array holding the whole
            // source.
            string[] strArray = new string[1];
            //获得子分割符第一次出现的位置
            int intPosition = strSource.IndexOf(strSplit, 0);

            //如子分割符第一次出现位置为<0，则表示没有找到该子分割符
            if (intPosition < 0)
            {
                strArray[0] = strSource;
                return strArray;
            }
            //否则，输入第一个子字符
            strArray[0] = strSource.Substring(0, intPosition);
            //进行递归调用
            return StringSplit(strSource.Substring(intPosition + strSplit.Length), strSplit, strArray);
        }

        /// <summary>
        /// Each level copies attachArray into a new array one longer. For a,b,,c split on a comma,
        /// the pieces grow as [a], [a,b], [a,b,empty] and end as [a,b,empty,c]; a trailing
        /// separator gives a final empty piece.
        /// </summary>
        private static string[] StringSplit(string strSource, string strSplit, string[] attachArray)
        {
            //定义临时字符串数组存放子分割符索引前的子字符串
            string[] strTemp = new string[ attachArray.Length + 1];
            //将进来的字符串复制到临时字符串数组中
            attachArray.CopyTo(strTemp, 0);
            //查找子分割符在指定的字符串索引中第一次出现的位置
            int intPosition = strSource.IndexOf(strSplit, 0);

            //判断是否为最后一个子字符串， -1:未找到子字符串，结束递归，已截取完
            if (intPosition < 0)
            {
                //如果是，将所有的子字符串都放在temp数组中
                strTemp[attachArray.Length] = strSource;
                //返回这个temp子数组
                return strTemp;
            }

            //如果不是，获得当前子字符串
            strTemp[attachArray.Length] = strSource.Substring(0, intPosition);
            //递归调用
            return StringSplit(strSource.Substring(intPosition + strSplit.Length), strSplit, strTemp);
        } 
        #endregion
    }

}
