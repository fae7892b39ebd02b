namespace Dal
{
    using Model;
    using Model.dto;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for the project list. It lives in the application's own database, so every
    /// call passes its own connection string and never SQLiteHelper.connectionString, which moves
    /// with the current project.
    /// </summary>
    public class MyprojectDal
    {
        private readonly string connStr = "data source=" + AppDomain.CurrentDomain.BaseDirectory + "Resources\\myproject.db";

        /// <summary>
        /// Returns the project with that id, or null when none exists.
        /// </summary>
        public Myproject @get(int id)
        {
            string sql = "select * from myproject where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters, connStr);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<Myproject>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Returns the first project with that name, or null when none exists.
        /// </summary>
        public Myproject getByName(string name)
        {
            string sql = "select * from myproject where name=@name order by id asc";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@name", name) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters, connStr);
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<Myproject>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Every project in id order, so the default project 1 comes first.
        /// </summary>
        public List<Myproject> findAll()
        {
            string sql = "select * from myproject order by id asc";
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, new SQLiteParameter[0], connStr);
            return DataToEntity<Myproject>.FillModel(tb);
        }

        /// <summary>
        /// The list as findAll gives it, with the text shown for the current project and the
        /// folder of each project (the same place as FileUtil.getFullProjectPath gives).
        /// </summary>
        public List<MyprojectDto> findAllDto()
        {
            string sql = "select * from myproject order by id asc";
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, new SQLiteParameter[0], connStr);
            List<MyprojectDto> list = DataToEntity<MyprojectDto>.FillModel(tb);
            foreach (MyprojectDto dto in list)
            {
                dto.isCurrentStr = dto.isCurrent ? "当前项目" : "";
                dto.projectPath = AppDomain.CurrentDomain.BaseDirectory + "myproject\\" + dto.name;
            }
            return list;
        }

        /// <summary>
        /// Inserts a project and writes the new rowid back into entity.id.
        /// </summary>
        public Myproject insert(Myproject entity)
        {
            string sql = "insert into myproject(name,isCurrent) values(@name,@isCurrent);select last_insert_rowid();";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@name", entity.name), new SQLiteParameter("@isCurrent", entity.isCurrent) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters, connStr);
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        public int update(Myproject entity)
        {
            string sql = "update myproject set name=@name,isCurrent=@isCurrent where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@name", entity.name), new SQLiteParameter("@isCurrent", entity.isCurrent), new SQLiteParameter("@id", entity.id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters, connStr);
        }

        public int delete(int id)
        {
            string sql = "delete from myproject where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters, connStr);
        }

        /// <summary>
        /// Clears the current flag on every project; returns how many rows were touched.
        /// </summary>
        public int setAllIsNotCurrent()
        {
            string sql = "update myproject set isCurrent=0";
            return SQLiteHelper.ExecuteNonQuery(sql, new SQLiteParameter[0], connStr);
        }
    }
}
