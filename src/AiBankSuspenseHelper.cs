/*
 * Converts between a four-column DataTable (Count, NarrationKeyword, LedgerName, VoucherSelect)
 * and a list of BankSuspenseAiEntity objects. GetSchema supplies the empty table that GetTable
 * fills, so both directions use the same column names. A round trip is lossy: GetTable turns null
 * strings into empty strings, and GetEntity then drops any row whose keyword is blank.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{
    public class AiBankSuspenseHelper
    {
        public static DataTable GetSchema()
        {
            // Each call returns a new, empty table, so callers never share rows.
            return new DataTable
            {
                Columns =
                    {
                        {
                            "Count",
                            typeof(Int32)
                        },
                        {
                            "NarrationKeyword",
                            typeof(String)
                        },
                        {
                            "LedgerName",
                            typeof(String)
                        },
                        {
                            "VoucherSelect",
                            typeof(String)
                        }
                    }
            };
        }

        public static List<BankSuspenseAiEntity> GetEntity(DataTable dataTable)
        {
            List<BankSuspenseAiEntity> list = new List<BankSuspenseAiEntity>();
            // The indexer throws ArgumentException if any of the four column names is missing, so
            // the input must follow GetSchema's layout.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // A DBNull keyword turns into an empty string through ToString, so such rows are
                // skipped along with blank ones. For example, a row with keyword "  " produces no
                // entity.
                if (!string.IsNullOrWhiteSpace(dataRow["NarrationKeyword"]?.ToString()))
                {
                    // A DBNull Count becomes 0, while non-numeric text makes Convert.ToInt32
                    // throw. The other DBNull columns come through as empty strings, not null.
                    BankSuspenseAiEntity bankSuspenseAiEntity = new BankSuspenseAiEntity
                    {
                        Count = dataRow["Count"] == DBNull.Value ? 0 : Convert.ToInt32(dataRow["Count"]),
                        NarrationKeyword = dataRow["NarrationKeyword"]?.ToString(),
                        VoucherSelect = dataRow["VoucherSelect"]?.ToString(),
                        LedgerName = dataRow["LedgerName"]?.ToString()
                    };
                    list.Add(bankSuspenseAiEntity);
                }
            }

            return list;
        }

        public static DataTable GetTable(List<BankSuspenseAiEntity> list)
        {
            DataTable schema = GetSchema();
            foreach (BankSuspenseAiEntity item in list)
            {
                // Null strings are stored as string.Empty, so the table holds no DBNull in these
                // columns.
                DataRow dataRow = schema.NewRow();
                dataRow["Count"] = item.Count;
                dataRow["NarrationKeyword"] = item.NarrationKeyword ?? string.Empty;
                dataRow["LedgerName"] = item.LedgerName ?? string.Empty;
                dataRow["VoucherSelect"] = item.VoucherSelect ?? string.Empty;
                schema.Rows.Add(dataRow);
            }

            return schema;
        }
    }
}
