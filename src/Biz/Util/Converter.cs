/*
 * Copies an array into a new generic list, returning an empty list rather than null when the array
 * is null or has no elements.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Portal.Entities;
using VALRELIO.Portal.Util;
using VALRELIO.Org.Entities;
using VALRELIO.Portal.Services;
using VALRELIO.Runtime.Biz.Service;

namespace VALRELIO.Portal.Biz.Util
{
    public class Converter
    {
        /// <summary>
        /// 将对象转换成列表
        /// </summary>
        public static List<T> ConvertToList<T>(T[] array)
        {
            List<T> oList = new List<T>();
            // Null and empty input both give a fresh empty list, so callers never receive null.
            if (array == null || array.Length == 0)
                return oList;
            foreach (T aValue in array)
            {
                oList.Add(aValue);
            }
            return oList;
        }
    }
}
