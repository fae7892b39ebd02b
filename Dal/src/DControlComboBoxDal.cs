/*
 * Reads and writes rows of the dControlComboBox table in SQLite. Each row is one item of a combo
 * box control, keyed by dControlId, with a name, a val, an isSelected flag and an idx position.
 * Every method builds a parameterized SQL statement, fills the parameter array by position and
 * passes it to SQLiteHelper. Reads turn the returned table into DControlComboBox objects through
 * DataToEntity. The class keeps no state, so each call goes straight to the database and calls may
 * come in any order.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Model;

namespace  Dal
{
    public class DControlComboBoxDal
    {

        public List<DControlComboBox> getByDControlId(int dControlId)
        {
            // Sorting by idx ascending gives the items in their display order for one control.
            var sql = "select * from dControlComboBox where dControlId=@dControlId  order by idx asc";


            SQLiteParameter[] @params = {
                             new SQLiteParameter("@dControlId",System.Data.DbType.Int32,4)
            };
            // Values are set by array index, so each index must match the order in which the
            // parameters are declared above.
            @params[0].Value = dControlId;


            var dt = SQLiteHelper.ExecuteQuery(sql, @params);
            return DataToEntity<DControlComboBox>.FillModel(dt);
        }

        public int delete(int id)
        {
            var sql = "delete from dControlComboBox where id=@id";

            SQLiteParameter[] @params = { new SQLiteParameter("@id",System.Data.DbType.Int32,4)  };
            @params[0].Value = id;

            // Returns the number of rows removed, which is 0 when no row has this id.
            return SQLiteHelper.ExecuteNonQuery(sql, @params);
        }


        public int getMaxIdxByDControlId(int dControlId)
        {
            // "limit 0,1" means offset 0 and count 1, so with descending order only the highest
            // idx comes back: items with idx 1, 2 and 5 yield 5.
            var sql = "select * from dControlComboBox where dControlId=@dControlId order by idx desc limit 0,1 ";
            SQLiteParameter[] @params =
            {
                new SQLiteParameter("@dControlId",System.Data.DbType.Int32,4)
            };
            @params[0].Value = dControlId;

            var dt = SQLiteHelper.ExecuteQuery(sql, @params);
            if (dt == null || dt.Rows.Count == 0)
            {
                // A control with no items returns 0, the same result as a control whose highest
                // idx is 0.
                return 0;
            }
            else
            {
                var entity = DataToEntity<DControlComboBox>.FillModel(dt.Rows[0]);
                return entity.idx;
            }
        }


        public DControlComboBox get(int id)
        {
            var sql = "select * from dControlComboBox where id=@id";
            SQLiteParameter[] @params =
            {
                new SQLiteParameter("@id",System.Data.DbType.Int32,4)
            };
            @params[0].Value = id;

            var dt = SQLiteHelper.ExecuteQuery(sql, @params);
            if (dt == null || dt.Rows.Count == 0)
            {
                // Returns null when no row has this id.
                return null;
            }
            else
            {
                return DataToEntity<DControlComboBox>.FillModel(dt.Rows[0]);
            }

        }


        public int update(DControlComboBox entity)
        {

            var sql = "update dControlComboBox set name=@name,val=@val,dControlId=@dControlId,isSelected=@isSelected,idx=@idx  where id=@id";

            // The six parameters are filled by indexes 0 to 5 below in this same order. id is
            // bound last and is used only in the where clause. Every other column, dControlId
            // included, is overwritten from the entity.
            SQLiteParameter[] @params = { new SQLiteParameter("@name",System.Data.DbType.String,50),new SQLiteParameter("@val",System.Data.DbType.String,50),new SQLiteParameter("@dControlId",System.Data.DbType.Int32,4),new SQLiteParameter("@isSelected",System.Data.DbType.Int32,4),new SQLiteParameter("@idx",System.Data.DbType.Int32,4),
new SQLiteParameter("@id",System.Data.DbType.Int32,4)};
            @params[0].Value = entity.name;
            @params[1].Value = entity.val;
            @params[2].Value = entity.dControlId;
            @params[3].Value = entity.isSelected;
            @params[4].Value = entity.idx;
            @params[5].Value = entity.id;

            return SQLiteHelper.ExecuteNonQuery(sql, @params);
        }


        public DControlComboBox getSelectedItem(int dControlId)
        {
            // If several items of the control are flagged, only the first returned row is used
            // below, and no sort order is given.
            var sql = "select * from dControlComboBox where dControlId=@dControlId and isSelected=true";

            SQLiteParameter[] @params =
            {
                 new SQLiteParameter("@dControlId",System.Data.DbType.Int32,4)
            };
            @params[0].Value = dControlId;

            var dt = SQLiteHelper.ExecuteQuery(sql, @params);


            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                return DataToEntity<DControlComboBox>.FillModel(dt.Rows[0]);
            }


        }


        public int deleteByDControlId(int dControlId)
        {
            // Removes every item of one control and returns how many rows went.
            var sql = "delete from dControlComboBox where dControlId=@dControlId";
            SQLiteParameter[] @params = { new SQLiteParameter("@dControlId",System.Data.DbType.Int32,4)  };
            @params[0].Value = dControlId;

            return SQLiteHelper.ExecuteNonQuery(sql, @params);
        }


       

        public int setAllIsNotSelected(int dControlId)
        {
            // Clears the flag on every item of the control and returns the number of rows changed,
            // which is 0 for a control with no items.
            var sql = "update dControlComboBox set isSelected=0 where dControlId=@dControlId";
            SQLiteParameter[] @params = { new SQLiteParameter("@dControlId",System.Data.DbType.Int32,4)  };
            @params[0].Value = dControlId;
            return SQLiteHelper.ExecuteNonQuery(sql, @params);
        }

    
        public DControlComboBox insert(DControlComboBox entity)
        {

            // id is not in the column list, so no id value from the entity is written.
            var sql = "insert into dControlComboBox(dControlId,name,val,isSelected,idx) ";
            sql += " values(@dControlId,@name,@val,@isSelected,@idx); ";

            SQLiteParameter[] @params = {  new SQLiteParameter("@dControlId",System.Data.DbType.Int32,4),new SQLiteParameter("@name",System.Data.DbType.String,50),new SQLiteParameter("@val",System.Data.DbType.String,50),new SQLiteParameter("@isSelected",System.Data.DbType.Int32,4),new SQLiteParameter("@idx",System.Data.DbType.Int32,4)};
            @params[0].Value = entity.dControlId;
            @params[1].Value = entity.name;
            @params[2].Value = entity.val;
            @params[3].Value = entity.isSelected;
            @params[4].Value = entity.idx;

            // The statement runs through ExecuteQuery and its result is dropped. The entity
            // returned is the object passed in, and nothing from the new row is read back into it.
            SQLiteHelper.ExecuteQuery(sql, @params);

     
            return entity;
        }



    }
}
