/*
 * Reads and writes rows of the SQLite questionRadio table, one row per question of an exam, using
 * SQLiteHelper to run the SQL and DataToEntity to turn results into QuestionRadio objects. Each
 * method builds a parameterised statement, sets the parameter values by array index and runs it.
 * No state is kept between calls, so the methods can be called in any order. Lookups by exam
 * return questions sorted by idx, getByMaxIdx reads the largest idx in an exam, and insert writes
 * the new row id back onto the entity it was given.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Model;

namespace Dal
{
	public class QuestionRadioDal
	{
		/// <summary>
		/// Returns the exam's questions sorted by idx ascending, so callers receive them in their
		/// stored idx order.
		/// </summary>
		public List<QuestionRadio> findByExamId(int examId)
		{
			string sql = "select * from questionRadio where examId=@examId order by idx asc";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@examId", System.Data.DbType.Int32,  4),
			};
			param[0].Value = examId;
			var dt = SQLiteHelper.ExecuteQuery(sql, param);
			return DataToEntity<QuestionRadio>.FillModel(dt);
		}
		public QuestionRadio getByMaxIdx(int examId)
		{
			// The aggregate has no GROUP BY, so SQLite returns exactly one row even when the exam
			// has no questions, with idx NULL in that case; the alias names the column idx to
			// match the entity's idx field.
			string sql = "select max(idx) as idx from QuestionRadio where examId=@examId ";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@examId", System.Data.DbType.Int32,  4),
			};
			param[0].Value = examId;
			var dt = SQLiteHelper.ExecuteQuery(sql, param);
			// Because the aggregate always yields a row, this branch is taken only when the helper
			// itself returns null or an empty table, not when the exam has no questions.
			if (dt == null || dt.Rows.Count <= 0) return null;
			return DataToEntity<QuestionRadio>.FillModel(dt.Rows[0]);
		}

		public int getCountByExamId(int examId)
		{
			// count(*) gives 0 rather than NULL for an exam with no questions, so the conversion
			// receives 0 in that case; SQLite returns the count as a 64-bit integer, which is
			// narrowed to int here.
			string sql = "select count(*) from QuestionRadio where examId=@examId";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@examId", System.Data.DbType.Int32,  4),
			};
			param[0].Value = examId;
			return Convert.ToInt32(SQLiteHelper.ExecuteScalar(sql, param));
		}

		public QuestionRadio get(int id)
		{
			// Methods spell the table as questionRadio or QuestionRadio; SQLite matches unquoted
			// table names without regard to case, so both refer to the same table.
			string sql = "select * from questionRadio where id=@id";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@id", System.Data.DbType.Int32,  4),
			};
			param[0].Value = id;
			var dt = SQLiteHelper.ExecuteQuery(sql, param);
			// An id with no matching row gives null.
			if (dt == null || dt.Rows.Count <= 0) return null;
			return DataToEntity<QuestionRadio>.FillModel(dt.Rows[0]);
		}

		public QuestionRadio insert(QuestionRadio entity)
		{
			// Two statements run in one call: the insert, then a select of the row id SQLite
			// assigned to it, which comes back as the single row read below. Parameters bind by
			// name, so their order in the SQL need not follow the array.
			string sql = "insert into QuestionRadio(title,itemA,itemB,itemC,itemD,answer,analysis,idx,examId,storageImageId,itemE,itemF,itemG,itemH,storageFileId,storageVideoId) values(@title,@itemA,@itemB,@itemC,@itemD,@answer,@analysis,@idx,@examId,@storageImageId,@itemE,@itemF,@itemG,@itemH,@storageFileId,@storageVideoId);select last_insert_rowid();";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@title", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemA", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemB", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemC", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemD", System.Data.DbType.String,  255),
				new SQLiteParameter("@answer", System.Data.DbType.String,  255),
				new SQLiteParameter("@analysis", System.Data.DbType.String,  255),
				new SQLiteParameter("@idx", System.Data.DbType.Int32,  4),
				new SQLiteParameter("@examId", System.Data.DbType.Int32,  4),
				new SQLiteParameter("@storageImageId", System.Data.DbType.Int32,  4),
				new SQLiteParameter("@itemE", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemF", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemG", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemH", System.Data.DbType.String,  255),
				new SQLiteParameter("@storageFileId", System.Data.DbType.Int32,  4),
				new SQLiteParameter("@storageVideoId", System.Data.DbType.Int32,  4),
			};
			// Values are assigned by array position, so each index must match the position of the
			// same-named parameter in the array above; reordering one without the other sends a
			// field to the wrong column. For example, param[9] is @storageImageId and takes
			// entity.storageImageId.
			param[0].Value = entity.title;
			param[1].Value = entity.itemA;
			param[2].Value = entity.itemB;
			param[3].Value = entity.itemC;
			param[4].Value = entity.itemD;
			param[5].Value = entity.answer;
			param[6].Value = entity.analysis;
			param[7].Value = entity.idx;
			param[8].Value = entity.examId;
			param[9].Value = entity.storageImageId;
			param[10].Value = entity.itemE;
			param[11].Value = entity.itemF;
			param[12].Value = entity.itemG;
			param[13].Value = entity.itemH;
			param[14].Value = entity.storageFileId;
			param[15].Value = entity.storageVideoId;
			var dt = SQLiteHelper.ExecuteQuery(sql, param);
			// The column is read by the literal name "last_insert_rowid()", because the select
			// gives it no alias. Renaming the expression or adding an alias would break this
			// lookup.
			// The same object that was passed in is given its new id and returned.
			entity.id = DataType.ToInt32(dt.Rows[0]["last_insert_rowid()"].ToString());
			return entity;
		}
		public int update(QuestionRadio entity)
		{
			// Every column is rewritten from the entity, so fields left unset on the object
			// overwrite what is stored, and a changed examId moves the question to another exam.
			string sql = "update QuestionRadio set title=@title,itemA=@itemA,itemB=@itemB,itemC=@itemC,itemD=@itemD,answer=@answer,analysis=@analysis,idx=@idx,examId=@examId,storageImageId=@storageImageId,itemE=@itemE,itemF=@itemF,itemG=@itemG,itemH=@itemH,storageFileId=@storageFileId,storageVideoId=@storageVideoId  where id=@id";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@title", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemA", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemB", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemC", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemD", System.Data.DbType.String,  255),
				new SQLiteParameter("@answer", System.Data.DbType.String,  255),
				new SQLiteParameter("@analysis", System.Data.DbType.String,  255),
				new SQLiteParameter("@idx", System.Data.DbType.Int32,  4),
				new SQLiteParameter("@examId", System.Data.DbType.Int32,  4),
				new SQLiteParameter("@storageImageId", System.Data.DbType.Int32,  4),
				new SQLiteParameter("@itemE", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemF", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemG", System.Data.DbType.String,  255),
				new SQLiteParameter("@itemH", System.Data.DbType.String,  255),
				new SQLiteParameter("@storageFileId", System.Data.DbType.Int32,  4),
				new SQLiteParameter("@storageVideoId", System.Data.DbType.Int32,  4),
				new SQLiteParameter("@id", System.Data.DbType.Int32,  4),
			};
			param[0].Value = entity.title;
			param[1].Value = entity.itemA;
			param[2].Value = entity.itemB;
			param[3].Value = entity.itemC;
			param[4].Value = entity.itemD;
			param[5].Value = entity.answer;
			param[6].Value = entity.analysis;
			param[7].Value = entity.idx;
			param[8].Value = entity.examId;
			param[9].Value = entity.storageImageId;
			param[10].Value = entity.itemE;
			param[11].Value = entity.itemF;
			param[12].Value = entity.itemG;
			param[13].Value = entity.itemH;
			param[14].Value = entity.storageFileId;
			param[15].Value = entity.storageVideoId;
			// @id sits last in the array at index 16 and only selects the row to change; the id
			// itself is not updated.
			param[16].Value = entity.id;
			return SQLiteHelper.ExecuteNonQuery(sql, param);
		}
		public int delete(int id)
		{
			string sql = "delete from questionRadio where id=@id";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@id", System.Data.DbType.Int32,  4),
			};
			param[0].Value = id;
			return SQLiteHelper.ExecuteNonQuery(sql, param);
		}

		/// <summary>
		/// Removes every question of the exam in one statement; an exam id with no questions
		/// affects no rows and raises no error.
		/// </summary>
		public int deleteByExamId(int examId)
		{
			string sql = "delete from questionRadio where examId=@examId";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@examId", System.Data.DbType.Int32,  4),
			};
			param[0].Value = examId;
			return SQLiteHelper.ExecuteNonQuery(sql, param);
		}
	}
}
