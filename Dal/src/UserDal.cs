/*
 * Stores and reads User rows, each holding a head image, real name, sex, age, mobile and creation
 * time under an integer id. Each method builds parameterised SQL, runs it through SQLiteHelper and
 * maps result rows with DataToEntity. insert writes the new id back into the entity. getNextPage
 * and getCount together give pages of users, newest id first, and the total number of rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using System.Data.SQLite;
using System.Data;

namespace Dal
{
    public class UserDal
    {
        public User insert(User entity)
        {
            // The insert and the select of last_insert_rowid() go in one command, so the id read
            // back is the one this insert produced on the same connection.
            string sql = "insert into User(headimg,realname,sex,age,mobile,createTime) values(@headimg,@realname,@sex,@age,@mobile,@createTime);select last_insert_rowid();";
            SQLiteParameter[] ps = new SQLiteParameter[] { 
                new SQLiteParameter("@headimg", DbType.String,255),
                new SQLiteParameter("@realname", DbType.String,50),
                new SQLiteParameter("@sex", DbType.String,10),
                new SQLiteParameter("@age", DbType.Int32),
                new SQLiteParameter("@mobile", DbType.String,11),
                new SQLiteParameter("@createTime", DbType.String,50)
            };
            ps[0].Value = entity.headimg;
            ps[1].Value = entity.realname;
            ps[2].Value = entity.sex;
            ps[3].Value = entity.age;
            ps[4].Value = entity.mobile;
            ps[5].Value = entity.createTime;


            DataTable dt = SQLiteHelper.ExecuteQuery(sql, ps);
            // The column is looked up by the literal name "last_insert_rowid()", which is the name
            // SQLite gives an unaliased expression. Adding an alias to the select would break this
            // lookup.
            // The generated id is written back into the passed entity, so the caller's object is
            // changed as well as returned.
            entity.id = DataType.ToInt32(dt.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }
        public int update(User entity)
        {
            // All six columns of the row with entity.id are overwritten, createTime included, so
            // fields left unset on the entity clear stored values. An id that matches no row
            // changes nothing.
            string sql = "update User set headimg=@headimg,realname=@realname,sex=@sex,age=@age,mobile=@mobile,createTime=@createTime  where id=@id";
            SQLiteParameter[] ps = new SQLiteParameter[] { 
                new SQLiteParameter("@headimg", DbType.String,255),
                new SQLiteParameter("@realname", DbType.String,50),
                new SQLiteParameter("@sex", DbType.String,10),
                new SQLiteParameter("@age", DbType.Int32),
                new SQLiteParameter("@mobile", DbType.String,11),
                new SQLiteParameter("@createTime", DbType.String,50),
                new SQLiteParameter("@id", DbType.Int32)
            };
            ps[0].Value = entity.headimg;
            ps[1].Value = entity.realname;
            ps[2].Value = entity.sex;
            ps[3].Value = entity.age;
            ps[4].Value = entity.mobile;
            ps[5].Value = entity.createTime;
            ps[6].Value = entity.id;
            return SQLiteHelper.ExecuteNonQuery(sql, ps);
        }
        public List<User> findAll()
        {
            // Sorted by id descending, so the most recently inserted users come first; getNextPage
            // pages through the same order.
            string sql = "select * from User   order by id desc";
            SQLiteParameter[] ps = new SQLiteParameter[] { };
            DataTable dt = SQLiteHelper.ExecuteQuery(sql, ps);
            return DataToEntity<User>.FillModel(dt);
        }
        public User get(int id)
        {
            string sql = "select * from User where id=@id";
            SQLiteParameter[] ps = new SQLiteParameter[] { 
                new SQLiteParameter("@id", DbType.Int32) };
            ps[0].Value = id;
            DataTable dt = SQLiteHelper.ExecuteQuery(sql, ps);
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            return DataToEntity<User>.FillModel(dt.Rows[0]);
        }
        public int delete(int id)
        {
            string sql = "delete from User where id=@id";
            SQLiteParameter[] ps = new SQLiteParameter[] { 
                new SQLiteParameter("@id", DbType.Int32) };
            ps[0].Value = id;
            return SQLiteHelper.ExecuteNonQuery(sql, ps);
        }
        #region 分页
        public List<User> getNextPage(int currPage, int pageSize)
        {
            // currPage counts from 1. With pageSize 10, page 1 starts at 0 and page 3 starts at
            // 20, giving users 21 to 30 in id-descending order. currPage 0 gives a negative start,
            // which SQLite treats as an offset of zero, so page 1 comes back again.
            int start = (currPage - 1) * pageSize;
            List<SQLiteParameter> ps = new List<SQLiteParameter>();
            SQLiteParameter startParam = new SQLiteParameter("@start", DbType.Int32);
            startParam.Value = start;
            SQLiteParameter pageSizeParam = new SQLiteParameter("@pageSize", DbType.Int32);
            pageSizeParam.Value = pageSize;
            ps.Add(startParam);
            ps.Add(pageSizeParam);
            // In SQLite "limit a,b" reads a as the offset and b as the row count, so @start must
            // stay first; a pageSize of 0 returns no rows.
            string sql = "select * from User order by id desc limit @start,@pageSize";
            DataTable dt = SQLiteHelper.ExecuteQuery(sql, ps.ToArray());
            return DataToEntity<User>.FillModel(dt);
        }
        public int getCount()
        {
            string sql = "select count(*) from User  ";
            List<SQLiteParameter> ps = new List<SQLiteParameter>();

            // count(*) comes back as a SQLite integer and is narrowed by Convert.ToInt32. With 25
            // users and a page size of 10 there are 3 pages, and getNextPage(3, 10) returns the
            // last 5.
            return Convert.ToInt32(SQLiteHelper.ExecuteScalar(sql, ps.ToArray()));
        }
        #endregion 
    }
}
