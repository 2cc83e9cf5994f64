/*
 * Local XML tables: table 0 holds the rows, and cell [0][0] of table 1 holds a counter. Every
 * method calls GetDataSetByXml, which reads the .xsd and then the .xml from disk; writers change
 * that fresh copy and write the whole file back, so each call sees the file as last written. Row
 * add and delete catch failures and return the message instead of "true"; the counter and schema
 * writers let exceptions propagate.
 */
using System;
using System.Data;
using System.IO;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 本地 XML 数据（预埋委托、藏品、交易代码）：表0为数据行，表1第一行第一列为编号计数器。
    /// 表结构在同名的 .xsd 文件中；每次操作都重新读文件，改完写回。
    /// </summary>
    public class XmlDataSet
    {
        private string xmlFile;
        private string xsdFile;

        public XmlDataSet(string xmlFile)
        {
            this.xmlFile = xmlFile;
            // Example: "data.xml" pairs with "data.xsd" in the same folder.
            xsdFile = Path.ChangeExtension(xmlFile, ".xsd");
        }

        /// <summary>
        /// 从文件读取数据
        /// </summary>
        public DataSet GetDataSetByXml()
        {
            DataSet dataSet = new DataSet();
            // The schema is read first so ReadXml types the tables and columns from it; a missing
            // .xsd throws here.
            dataSet.ReadXmlSchema(xsdFile);
            dataSet.ReadXml(xmlFile);
            return dataSet;
        }

        /// <summary>
        /// 按条件和排序取数据行
        /// </summary>
        public DataView GetDataViewByXml(string filter, string sort)
        {
            // Filter and sort use DataView expression syntax; the view wraps a freshly loaded
            // copy, so edits through it are never written back.
            return new DataView(GetDataSetByXml().Tables[0], filter, sort, DataViewRowState.CurrentRows);
        }

        /// <summary>
        /// 添加一行；成功返回 "true"，否则返回错误信息
        /// </summary>
        public string WriteXmlByDataSet(string[] columns, string[] values)
        {
            try
            {
                DataSet dataSet = GetDataSetByXml();
                DataRow row = dataSet.Tables[0].NewRow();
                // Columns and values are paired by index; extra values are ignored, while too few
                // throw IndexOutOfRangeException, caught below and returned as text; each string
                // is converted to the column's schema type, and a failed conversion is returned
                // the same way.
                for (int i = 0; i < columns.Length; i++)
                {
                    row[columns[i]] = values[i];
                }
                dataSet.Tables[0].Rows.Add(row);
                // Writes data only, without inline schema; column types keep coming from the .xsd.
                dataSet.WriteXml(xmlFile);
                return "true";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 删除列 column 的值在 values 中的行；成功返回 "true"，否则返回错误信息
        /// </summary>
        public string DeleteXmlRows(string column, string[] values)
        {
            try
            {
                DataSet dataSet = GetDataSetByXml();
                // Select() copies the rows into an array first, so Delete can run inside the loop.
                foreach (DataRow row in dataSet.Tables[0].Select())
                {
                    // Matches on the cell's string form; for example values {"3","7"} remove rows
                    // whose cell reads 3 or 7, and an empty array removes nothing but still
                    // rewrites the file.
                    if (Array.IndexOf(values, row[column].ToString()) >= 0)
                    {
                        row.Delete();
                    }
                }
                dataSet.WriteXml(xmlFile);
                return "true";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 保存编号计数器
        /// </summary>
        public void UpdateXmlCounter(int count)
        {
            DataSet dataSet = GetDataSetByXml();
            // With no row in table 1 this throws, and the exception reaches the caller because the
            // method has no catch.
            dataSet.Tables[1].Rows[0][0] = count;
            dataSet.WriteXml(xmlFile);
        }

        /// <summary>
        /// 生成表、列信息的 Schema 文件
        /// </summary>
        public void WriteXmlSchema()
        {
            // Writes the schema held after loading both files back over the .xsd; the .xsd must
            // already exist, since the load reads it first.
            GetDataSetByXml().WriteXmlSchema(xsdFile);
        }
    }
}
