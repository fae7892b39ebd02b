/*
 * Forwards table and field listing and raw SQL execution to TablesDal, each call against the
 * connection string the caller passes in.
 */
using Common;
using Dal;
using System;
using System.Collections.Generic;


namespace Bll
{
    public class TablesBll
    {
        private readonly TablesDal tablesDal = new TablesDal();
        public List<Model.Tables> findAll(String connStr)
        {
            return tablesDal.findAll(connStr);

        }
      
        public List<Model.Fields> getFields(String tbl_name, String connStr)
        {
            return tablesDal.getFields(tbl_name, connStr);
        }

      

        /// <summary>
        /// The scalar result is turned into text and parsed, so it must read as a whole number
        /// within Int32 range or Int32.Parse throws.
        /// </summary>
        public int executeScalar(string sql, string connStr)
        {
            var result = tablesDal.executeScalar(sql, connStr);
            return Int32.Parse(result.ToString());
        }
        public int executeSql(string sql, string connStr)
        {
            return tablesDal.executeSql(sql, connStr);
        }
    }
}
