// Stand-in for the review server behind IReviewService. It keeps its tables in memory in a DataSet
// loaded from a data file (store.xml), and answers every call from what is stored there.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.ServiceModel;
using System.Threading;
using MailXaminerAmazonReviewerClient.AmazonReviewerService;

namespace ReviewService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ReviewService : IReviewService
    {
        readonly DataSet Store;

        public ReviewService(DataSet store)
        {
            Store = store;
        }

        /// <summary>Usage: ReviewService.exe ADDRESS STORE_FILE. Serves until the process is stopped.</summary>
        static void Main(string[] args)
        {
            Start(args[0], args[1]);
            Console.WriteLine("Review service stand-in listening at " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static ServiceHost Start(string address, string storeFile)
        {
            DataSet store = new DataSet();
            store.ReadXml(storeFile, XmlReadMode.ReadSchema);
            ServiceHost host = new ServiceHost(new ReviewService(store), new Uri(address));
            host.AddServiceEndpoint(typeof(IReviewService), new BasicHttpBinding { MaxReceivedMessageSize = 67108864 }, "");
            host.Open();
            return host;
        }

        public string GetData(int value)
        {
            throw new NotSupportedException();
        }

        public CompositeType GetDataUsingDataContract(CompositeType composite)
        {
            throw new NotSupportedException();
        }

        public string Delete(string UserName, string UserPass, string TargetObject, Filter[] FilterCondition)
        {
            throw new NotSupportedException();
        }

        public DataTable Search(out string ErrorCode, string UserName, string UserPass, string TargetObject, string[] FieldsList, Filter[] FilterCondition, OrderBy[] OrderByList, int MaximumItems, ulong StartItemIndex)
        {
            ErrorCode = null;
            try
            {
                return Select(TargetObject, FieldsList, FilterCondition);
            }
            catch (Exception ex)
            {
                ErrorCode = ex.Message;
                return null;
            }
        }

        public DataSet SelectQueryTransaction(out string Errors, string UserName, string UserPass, SelectOperationParam[] parameters)
        {
            Errors = null;
            try
            {
                DataSet result = new DataSet();
                foreach (SelectOperationParam p in parameters)
                    result.Tables.Add(Select(p.TargetObject, p.FieldsList, p.FilterCondition));
                return result;
            }
            catch (Exception ex)
            {
                Errors = ex.Message;
                return null;
            }
        }

        public string Add(string UserName, string UserPass, string TargetObject, FieldValues[] FieldValueList)
        {
            ulong id;
            return AddAndGetID(out id, UserName, UserPass, TargetObject, FieldValueList);
        }

        public string AddAndGetID(out ulong id, string UserName, string UserPass, string TargetObject, FieldValues[] FieldValueList)
        {
            ulong[] ids;
            string errors;
            InsertOperationParam insert = new InsertOperationParam { TargetObject = TargetObject, FieldValueList = FieldValueList };
            AddAndGetIDsInTransaction(out ids, out errors, UserName, UserPass, new[] { insert });
            id = ids == null ? 0 : ids[0];
            return errors;
        }

        public string AddInTransaction(out string Errors, string UserName, string UserPass, InsertOperationParam[] parameters)
        {
            ulong[] ids;
            return AddAndGetIDsInTransaction(out ids, out Errors, UserName, UserPass, parameters);
        }

        /// <summary>All the inserts or none; the IDs come back in the order of the inserts.</summary>
        public string AddAndGetIDsInTransaction(out ulong[] Ids, out string Errors, string UserName, string UserPass, InsertOperationParam[] parameters)
        {
            Ids = null;
            Errors = null;
            try
            {
                List<ulong> ids = new List<ulong>();
                foreach (InsertOperationParam p in parameters)
                {
                    DataTable table = Table(p.TargetObject);
                    DataRow row = table.NewRow();
                    foreach (FieldValues field in p.FieldValueList)
                        row[field.FieldName] = ToColumnType(field.Value, Column(table, field.FieldName));
                    table.Rows.Add(row);
                    ids.Add(Convert.ToUInt64(row[table.PrimaryKey[0]]));
                }
                Store.AcceptChanges();
                Ids = ids.ToArray();
            }
            catch (Exception ex)
            {
                Store.RejectChanges();
                Errors = ex.Message;
            }
            return Errors;
        }

        public string Update(string UserName, string UserPass, string TargetObject, FieldValues[] FieldValueList, Filter[] FilterCondition)
        {
            try
            {
                DataTable table = Table(TargetObject);
                foreach (DataRow row in Find(table, FilterCondition))
                    foreach (FieldValues field in FieldValueList)
                        row[field.FieldName] = ToColumnType(field.Value, Column(table, field.FieldName));
                Store.AcceptChanges();
                return null;
            }
            catch (Exception ex)
            {
                Store.RejectChanges();
                return ex.Message;
            }
        }

        /// <summary>The matching rows of a table or view, with only the given columns.</summary>
        DataTable Select(string target, string[] fields, Filter[] filters)
        {
            DataTable source = Source(target);
            DataTable result = new DataTable(target);
            foreach (string field in fields)
                result.Columns.Add(field, Column(source, field).DataType);
            foreach (DataRow row in Find(source, filters))
                result.Rows.Add(Array.ConvertAll(fields, field => row[field]));
            return result;
        }

        /// <summary>
        /// Applies the EQUALTO filters left to right, each one's Conjunction joining it to the next.
        /// </summary>
        List<DataRow> Find(DataTable table, Filter[] filters)
        {
            filters = filters ?? new Filter[0];
            foreach (Filter filter in filters)
            {
                Column(table, filter.FieldName);
                if (filter.Operator != Operator.EQUALTO)
                    throw new NotSupportedException("Operator " + filter.Operator + " is not supported.");
            }
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow row in table.Rows)
            {
                bool matches = true;
                for (int i = 0; i < filters.Length; i++)
                {
                    bool equal = row[filters[i].FieldName].Equals(ToColumnType(filters[i].Value, table.Columns[filters[i].FieldName]));
                    matches = i == 0 ? equal : filters[i - 1].Conjunction == Conjunction.AND ? matches && equal : matches || equal;
                }
                if (matches)
                    rows.Add(row);
            }
            return rows;
        }

        /// <summary>A stored table, or one of the views built over them.</summary>
        DataTable Source(string name)
        {
            if (name == "V_SUBJECT_REVIEW")
                return Table("TBL_SUBJECT_REVIEW");
            if (name != "V_SUBJECT_DETAILS_REVIEW")
                return Table(name);
            DataTable view = Table("TBL_SUBJECT_DETAILS_REVIEW").Copy();
            view.Columns.Add("SUBJECT_ID", typeof(long));
            view.Columns.Add("UNIQUE_ID", typeof(string));
            foreach (DataRow row in view.Rows)
            {
                DataRow item = Table("TBL_SUBJECT_DETAILS").Rows.Find(row["ITEM_ID"]);
                row["SUBJECT_ID"] = item["SUBJECT_ID"];
                row["UNIQUE_ID"] = item["UNIQUE_ID"];
            }
            return view;
        }

        DataTable Table(string name)
        {
            if (!Store.Tables.Contains(name))
                throw new ArgumentException("Unknown table '" + name + "'.");
            return Store.Tables[name];
        }

        static DataColumn Column(DataTable table, string name)
        {
            if (!table.Columns.Contains(name))
                throw new ArgumentException("Unknown column '" + name + "' in '" + table.TableName + "'.");
            return table.Columns[name];
        }

        static object ToColumnType(object value, DataColumn column)
        {
            return value == null ? DBNull.Value : Convert.ChangeType(value, column.DataType, CultureInfo.InvariantCulture);
        }
    }
}
