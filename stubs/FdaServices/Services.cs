// 替代：药监局 Web 服务的各项操作（DictDownWS、DrugWS、CorpWS），由本程序自己的数据文件作答。
// 数据文件 data/*.txt：每个文件一张表（表名即文件名），制表符分隔，首行为列名，
// 列名后可带 :int / :decimal / :date（yyyy-MM-dd）标明类型，空格子为 NULL。
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using EvreVex.BaseVFL;

namespace FdaServices
{
    class Services
    {
        private readonly DataSet _data = new DataSet("FdaData");

        public Services(string dataDir)
        {
            foreach (string file in Directory.GetFiles(dataDir, "*.txt"))
            {
                _data.Tables.Add(ReadTable(file));
            }
        }

        private static DataTable ReadTable(string file)
        {
            DataTable table = new DataTable(Path.GetFileNameWithoutExtension(file));
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            foreach (string head in lines[0].Split('\t'))
            {
                string[] p = head.Split(':');
                Type type = typeof(string);
                if (p.Length > 1)
                {
                    type = p[1] == "int" ? typeof(int) : p[1] == "decimal" ? typeof(decimal) : typeof(DateTime);
                }
                table.Columns.Add(p[0], type);
            }
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Length == 0) continue;
                string[] cells = lines[i].Split('\t');
                DataRow row = table.NewRow();
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    if (c < cells.Length && cells[c].Length > 0)
                    {
                        row[c] = Convert.ChangeType(cells[c], table.Columns[c].DataType, CultureInfo.InvariantCulture);
                    }
                }
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// service 为请求路径的文件名（如 CorpWS.asmx），op 为操作名
        /// </summary>
        public object Invoke(string service, string op, Args a)
        {
            switch (service + "/" + op)
            {
                case "DictDownWS.asmx/DownLoadPub":
                    return Zip(All("CORPORATION"), All("DEPT_ORGAN"), All("FUNC_CLASS"), All("PHAM_DIR"));
                case "DictDownWS.asmx/GetRegionDict":
                    return Zip(All("REGION_DICT"));
                case "DrugWS.asmx/GetPhamShapeDataSet":
                    return Zip(All("SHAPE_DICT"));
                case "DrugWS.asmx/GetPhamUnitDataSet":
                    return Zip(All("UNIT_DICT"));
                case "DrugWS.asmx/GetPhamSpecSumLine":
                    return PhamSpecs(a).Count();
                case "DrugWS.asmx/GetPhamSpecPageData":
                    return Zip(Page("PHAM_SPEC", PhamSpecs(a), a.Int("pageNum"), a.Int("pageRow")));
                case "DrugWS.asmx/GetPhamSpecFunc":
                    return Zip(SpecFunc(a.Int("specId")));
                case "CorpWS.asmx/GetCorpSumLine":
                    return Corps(a).Count();
                case "CorpWS.asmx/GetCorpPageData":
                    return Zip(Page("CORPORATION", Corps(a), a.Int("pageNum"), a.Int("pageRow")));
                case "CorpWS.asmx/GetCorpInfo1":
                    return Zip(Rows("CORPORATION", _data.Tables["CORPORATION"].Select("CORP_ID = " + a.Int("corpId"))));
                case "CorpWS.asmx/GetCorpInfo":
                    int? isNative = a.NullableInt("isNative");
                    return Zip(Rows("CORPORATION", CorpsOfClass(a.Int("corpClass"))
                        .Where(r => isNative == null || Convert.ToInt32(r["IS_NATIVE"]) == isNative)));
                case "CorpWS.asmx/GetCorpClass":
                    return Set(All("CORP_CLASS"));
                case "CorpWS.asmx/GetCorpClassDic":
                    return Set(All("CORP_CLASS_DIC"));
            }
            throw new InvalidOperationException(service + " 不提供操作 " + op);
        }

        /// <summary>
        /// 药品规格：名称、输入码、批准文号按包含匹配（不分大小写），职能分类含其下级，生产厂按 ID；空串或 0 不限
        /// </summary>
        private IEnumerable<DataRow> PhamSpecs(Args a)
        {
            int funClassId = a.Int("funClassId");
            int corpId = a.Int("corpId");
            DataTable links = _data.Tables["PHAM_SPEC_FUNC"];
            return _data.Tables["PHAM_SPEC"].Select("", "SPEC_ID").Where(r =>
                Has(r, "PHAM_NAME", a.Str("phamName")) && Has(r, "PHAM_CODE", a.Str("phamCode")) &&
                Has(r, "TRADE_NAME", a.Str("tradeName")) && Has(r, "TRADE_CODE", a.Str("tradeCode")) &&
                Has(r, "PASS_NO", a.Str("passNo")) &&
                (corpId == 0 || Convert.ToInt32(r["FACTORY_ID"]) == corpId) &&
                (funClassId == 0 || links.Select("SPEC_ID = " + r["SPEC_ID"]).Any(l =>
                    Under("FUNC_CLASS", "FCLASS_ID", "UPPER_ID", Convert.ToInt32(l["FCLASS_ID"]), funClassId))));
        }

        /// <summary>
        /// 企业：类别含其下级（0 不限），许可证号按包含匹配，输入码匹配名称或输入码
        /// </summary>
        private IEnumerable<DataRow> Corps(Args a)
        {
            string inputCode = a.Str("inputCode");
            return CorpsOfClass(a.Int("corpClass")).Where(r => Has(r, "LICENCE_NO", a.Str("licNo")) &&
                (Has(r, "INPUT_CODE", inputCode) || Has(r, "CORP_NAME", inputCode)));
        }

        private IEnumerable<DataRow> CorpsOfClass(int corpClass)
        {
            return _data.Tables["CORPORATION"].Select("", "CORP_ID").Where(r => corpClass == 0 ||
                Under("CORP_CLASS_DIC", "CLASS_ID", "SUPER_CLASS", Convert.ToInt32(r["CORP_CLASS"]), corpClass));
        }

        private DataTable SpecFunc(int specId)
        {
            DataTable t = new DataTable("PHAM_SPEC_FUNC");
            t.Columns.Add("SPEC_ID", typeof(int));
            t.Columns.Add("FCLASS_ID", typeof(int));
            t.Columns.Add("FCLASS_NAME", typeof(string));
            foreach (DataRow l in _data.Tables["PHAM_SPEC_FUNC"].Select("SPEC_ID = " + specId))
            {
                DataRow[] c = _data.Tables["FUNC_CLASS"].Select("FCLASS_ID = " + l["FCLASS_ID"]);
                t.Rows.Add(specId, l["FCLASS_ID"], c.Length > 0 ? c[0]["FCLASS_NAME"] : DBNull.Value);
            }
            return t;
        }

        private static bool Has(DataRow r, string column, string part)
        {
            return part.Length == 0 || r[column].ToString().IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// id 是否为 ancestor 本身或其下级（沿上级列向上找）
        /// </summary>
        private bool Under(string table, string idColumn, string upperColumn, int id, int ancestor)
        {
            DataTable t = _data.Tables[table];
            for (int step = 0; step <= t.Rows.Count && id != 0; step++)
            {
                if (id == ancestor) return true;
                DataRow[] rows = t.Select(idColumn + " = " + id);
                if (rows.Length == 0 || rows[0].IsNull(upperColumn)) return false;
                id = Convert.ToInt32(rows[0][upperColumn]);
            }
            return false;
        }

        private DataTable All(string table)
        {
            return _data.Tables[table].Copy();
        }

        private DataTable Rows(string table, IEnumerable<DataRow> rows)
        {
            DataTable t = _data.Tables[table].Clone();
            foreach (DataRow r in rows) t.ImportRow(r);
            return t;
        }

        /// <summary>
        /// 第 pageNum 页（从 1 起），每页 pageRow 行
        /// </summary>
        private DataTable Page(string table, IEnumerable<DataRow> rows, int pageNum, int pageRow)
        {
            return Rows(table, rows.Skip((pageNum - 1) * pageRow).Take(pageRow));
        }

        private static DataSet Set(params DataTable[] tables)
        {
            DataSet ds = new DataSet("NewDataSet");
            ds.Tables.AddRange(tables);
            ds.AcceptChanges();
            return ds;
        }

        private static byte[] Zip(params DataTable[] tables)
        {
            return DataSetZip.GetZipData(Set(tables));
        }
    }
}
