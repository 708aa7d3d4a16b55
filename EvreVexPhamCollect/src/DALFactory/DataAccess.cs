/*
 * Creates data access objects by reflection, choosing the implementation class from configuration.
 * Each factory method reads a namespace prefix from DBUtility.Confing, appends a fixed class name
 * and has CreateObject instantiate that type from this same assembly; the result is cast to the
 * matching interface. The overloads taking dataClass first look up a prefix for that data source
 * and use the default prefix when it is null or empty. A type name that matches no class gives
 * null, so callers then receive null; a class that exists but lacks the interface causes
 * InvalidCastException at the cast.
 */
using System;
using System.Reflection;
using EvreVex.PhamCollect.IDAL;
using EvreVex.DBUtility;


namespace EvreVex.PhamCollect.DALFactory
{
    /// <summary>
    /// 数据访问类:DataAccess
    /// </summary>
    public sealed class DataAccess
    {
        public DataAccess()
        { }

        #region   基于不同的数据源类型返回一个类的实例

        /// <summary>
        /// Keeps only the simple name of the executing assembly: its full name reads like "Name,
        /// Version=..., Culture=..., PublicKeyToken=...", and the text before the first comma is
        /// "Name". Assembly.Load then looks the assembly up by that name, so every implementation
        /// class must be in the assembly that holds these factory methods.
        /// </summary>
        private static readonly string assemblyName = Assembly.GetExecutingAssembly().ToString().Substring(0, Assembly.GetExecutingAssembly().ToString().IndexOf(","));

        /// <summary>
        /// 从AssemblyPath中按类的完整名称创建一个类的实例
        /// </summary>
        /// <param name="AssemblyPath">程序集名称</param>
        /// <param name="classNamespace">包含命名空间的类名称</param>
        /// <returns></returns>
        private static object CreateObject(string AssemblyPath, string classNamespace)
        {
            try
            {
                // Load and constructor failures reach the caller. CreateInstance itself returns
                // null when classNamespace names no type.
                object objType = Assembly.Load(AssemblyPath).CreateInstance(classNamespace);
                return objType;
            }
            catch
            {
                throw;
            }
        }
		
        /// <summary>
        /// 根据配置文件创建药品销售表的数据访问类实例
        /// </summary>
		public static ISaleView CreateSALEVIEW()
		{
            // The configured prefix must be a namespace in this assembly, such as
            // EvreVex.PhamCollect.SQLServerDAL, so that prefix + ".SaleView" is a full type name;
            // an empty prefix gives ".SaleView", which matches none of the shown classes.
            string dataType = DBUtility.Confing.GetCnnCla();

            string ClassNamespace = dataType + ".SaleView";
			object objType = CreateObject(assemblyName, ClassNamespace);
            return (ISaleView)objType;
		}

        /// <summary>
        /// 根据配置文件创建药品进货表的数据访问类实例
        /// </summary>
        public static IStockView CreateSTOCKVIEW()
        {
            string dataType = DBUtility.Confing.GetCnnCla();
            // Unlike its sibling factory methods, this one checks the prefix first and returns
            // null without any reflection when none is configured.
            if (!string.IsNullOrEmpty(dataType))
            {
                string ClassNamespace = dataType + ".StockView";
                object objType = CreateObject(assemblyName, ClassNamespace);
                return (IStockView)objType;
            }
            else
                return null;
        }

        /// <summary>
        /// 根据配置文件创建药品库存表的数据访问类实例
        /// </summary>
        public static IStoreView CreateSTOREVIEW()
        {
            // Same pattern as CreateSALEVIEW: prefix + ".StoreView", with null when no such type
            // is found.
            string dataType = DBUtility.Confing.GetCnnCla();
            string ClassNamespace = dataType + ".StoreView";
            object objType = CreateObject(assemblyName, ClassNamespace);
            return (IStoreView)objType;
        }

        /// <summary>
        /// 根据配置文件创建器械药品销售表的数据访问类实例
        /// </summary>
        public static IInstrumentSaleView CreateInstrumentSaleView()
        {
            string dataType = DBUtility.Confing.GetCnnCla();
            string ClassNamespace = dataType + ".InstrumentSaleView";
            object objType = CreateObject(assemblyName, ClassNamespace);
            return (IInstrumentSaleView)objType;
        }

        /// <summary>
        /// 根据配置文件创建器械药品进货表的数据访问类实例
        /// </summary>
        public static IInstrumentStockView CreateInstrumentStockView()
        {
            string dataType = DBUtility.Confing.GetCnnCla();
            string ClassNamespace = dataType + ".InstrumentStockView";
            object objType = CreateObject(assemblyName, ClassNamespace);
            return (IInstrumentStockView)objType;
        }

        /// <summary>
        /// 根据配置文件创建器械药品库存表的数据访问类实例
        /// </summary>
        public static IInstrumentStoreView CreateInstrumentStoreView()
        {
            string dataType = DBUtility.Confing.GetCnnCla();
            string ClassNamespace = dataType + ".InstrumentStoreView";
            object objType = CreateObject(assemblyName, ClassNamespace);
            return (IInstrumentStoreView)objType;
        }

        /// <summary>
        /// 根据配置文件创建查询SQL语句结果的数据访问类实例
        /// </summary>
        public static IQuerySQL CreateQuerySQL()
        {
            string dataType = DBUtility.Confing.GetCnnCla();
            string ClassNamespace = dataType + ".QuerySQL";
            object objType = CreateObject(assemblyName, ClassNamespace);
            return (IQuerySQL)objType;
        }

		/// <summary>
        /// 根据配置文件创建药品销售表使用不同数据源的数据访问类实例
        /// </summary>
		public static ISaleView CreateSALEVIEW(int dataClass)
		{
            // Looks up the prefix for the given data source; if that lookup returns null or empty,
            // the default prefix is used. Example: if GetCnnCla(2) returns empty,
            // CreateSALEVIEW(2) resolves exactly as CreateSALEVIEW() does.
            string dataType = DBUtility.Confing.GetCnnCla(dataClass);
            if(string.IsNullOrEmpty(dataType))
            {
                dataType = DBUtility.Confing.GetCnnCla();
            }
			string ClassNamespace = dataType + ".SaleView";
			object objType = CreateObject(assemblyName, ClassNamespace);
            return (ISaleView)objType;
		}

        /// <summary>
        /// 根据配置文件创建药品进货表使用不同数据源的数据访问类实例
        /// </summary>
        public static IStockView CreateSTOCKVIEW(int dataClass)
        {
            // Unlike the parameterless CreateSTOCKVIEW, an empty prefix here does not return null;
            // it falls back to the default prefix.
            string dataType = DBUtility.Confing.GetCnnCla(dataClass);
            if (string.IsNullOrEmpty(dataType))
            {
                dataType = DBUtility.Confing.GetCnnCla();
            }
            string ClassNamespace = dataType + ".StockView";
            object objType = CreateObject(assemblyName, ClassNamespace);
            return (IStockView)objType;
        }

        /// <summary>
        /// 根据配置文件创建药品库存表使用不同数据源的数据访问类实例
        /// </summary>
        public static IStoreView CreateSTOREVIEW(int dataClass)
        {
            string dataType = DBUtility.Confing.GetCnnCla(dataClass);
            if (string.IsNullOrEmpty(dataType))
            {
                dataType = DBUtility.Confing.GetCnnCla();
            }
            string ClassNamespace = dataType + ".StoreView";
            object objType = CreateObject(assemblyName, ClassNamespace);
            return (IStoreView)objType;
        }

        /// <summary>
        /// 根据配置文件创建器械药品进货表使用不同数据源的数据访问类实例
        /// </summary>
        public static IInstrumentStockView CreateInstrumentStockView(int dataClass)
        {
            string dataType = DBUtility.Confing.GetCnnCla(dataClass);
            if (string.IsNullOrEmpty(dataType))
            {
                dataType = DBUtility.Confing.GetCnnCla();
            }
            string ClassNamespace = dataType + ".InstrumentStockView";
            object objType = CreateObject(assemblyName, ClassNamespace);
            return (IInstrumentStockView)objType;
        }

        /// <summary>
        /// 根据配置文件创建器械药品库存表使用不同数据源的数据访问类实例
        /// </summary>
        public static IInstrumentStoreView CreateInstrumentStoreView(int dataClass)
        {
            // InstrumentStoreViewManager calls this overload on each of its dataClass queries, so
            // every such call reflects and builds a new instance.
            string dataType = DBUtility.Confing.GetCnnCla(dataClass);
            if (string.IsNullOrEmpty(dataType))
            {
                dataType = DBUtility.Confing.GetCnnCla();
            }
            string ClassNamespace = dataType + ".InstrumentStoreView";
            object objType = CreateObject(assemblyName, ClassNamespace);
            return (IInstrumentStoreView)objType;
        }

        /// <summary>
        /// 根据配置文件创建器械药品销售表使用不同数据源的数据访问类实例
        /// </summary>
        public static IInstrumentSaleView CreateInstrumentSaleView(int dataClass)
        {
            string dataType = DBUtility.Confing.GetCnnCla(dataClass);
            if (string.IsNullOrEmpty(dataType))
            {
                dataType = DBUtility.Confing.GetCnnCla();
            }
            string ClassNamespace = dataType + ".InstrumentSaleView";
            object objType = CreateObject(assemblyName, ClassNamespace);
            return (IInstrumentSaleView)objType;
        }

        #endregion
    }
}
