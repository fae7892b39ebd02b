/*
 * Does the same data access as QuestionRadioDal for the SQLite questionTf table, turning rows into
 * QuestionTf objects through SQLiteHelper and DataToEntity. Each method builds a parameterised
 * statement, fills its values by array index and runs it, with no state kept between calls.
 * Questions are listed per exam in idx order, and getByMaxIdx and getCountByExamId report the
 * highest idx and the number of rows for an exam. insert returns the caller's entity carrying its
 * newly assigned id.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Model;

namespace Dal
{
	public class QuestionTfDal
	{
		public List<QuestionTf> findByExamId(int examId)
		{
			// Rows come back sorted by idx ascending, so a caller gets the exam's questions in
			// their stored order.
			string sql = "select * from questionTf where examId=@examId order by idx asc";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@examId", System.Data.DbType.Int32,  4),
			};
			param[0].Value = examId;
			var dt = SQLiteHelper.ExecuteQuery(sql, param);
			return DataToEntity<QuestionTf>.FillModel(dt);
		}

		public QuestionTf getByMaxIdx(int examId)
		{
			// max(idx) without GROUP BY returns one row even for an exam with no questions, with
			// idx NULL, so the null check below does not catch an empty exam.
			string sql = "select max(idx) as idx from QuestionTf where examId=@examId";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@examId", System.Data.DbType.Int32,  4),
			};
			param[0].Value = examId;
			var dt = SQLiteHelper.ExecuteQuery(sql, param);
			if (dt == null || dt.Rows.Count <= 0) return null;
			return DataToEntity<QuestionTf>.FillModel(dt.Rows[0]);
		}

		public QuestionTf get(int id)
		{
			string sql = "select * from questionTf where id=@id";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@id", System.Data.DbType.Int32,  4),
			};
			param[0].Value = id;
			var dt = SQLiteHelper.ExecuteQuery(sql, param);
			// An unknown id gives null, as in getByMaxIdx.
			if (dt == null || dt.Rows.Count <= 0) return null;
			return DataToEntity<QuestionTf>.FillModel(dt.Rows[0]);
		}

		public int getCountByExamId(int examId)
		{
			// count(*) yields 0 for an exam with no rows; the trailing space in the SQL has no
			// effect.
			string sql = "select count(*) from QuestionTf where examId=@examId ";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@examId", System.Data.DbType.Int32,  4),
			};
			param[0].Value = examId;
			return Convert.ToInt32(SQLiteHelper.ExecuteScalar(sql, param));
		}

		public QuestionTf insert(QuestionTf entity)
		{
			// The insert and the select of last_insert_rowid() run in the same command, so the id
			// read below is the one SQLite assigned to this insert on this connection.
			string sql = "insert into questionTf(title,itemA,itemB,itemC,itemD,answer,analysis,idx,examId,storageImageId,itemE,itemF,itemG,itemH,storageFileId,storageVideoId) values(@title,@itemA,@itemB,@itemC,@itemD,@answer,@analysis,@idx,@examId,@storageImageId,@itemE,@itemF,@itemG,@itemH,@storageFileId,@storageVideoId);select last_insert_rowid();";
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
			// Each index must line up with the parameter at that position in the array; for
			// example param[15] is @storageVideoId and param[7] is the Int32 @idx.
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
			// The rowid is turned into text with ToString and parsed by DataType.ToInt32; the
			// caller's own entity is changed in place and returned.
			entity.id = DataType.ToInt32(dt.Rows[0]["last_insert_rowid()"].ToString());
			return entity;
		}
		public int update(QuestionTf entity)
		{
			// All sixteen data columns are overwritten from the entity, so a partly filled
			// QuestionTf replaces stored fields with whatever it holds; examId is among them, so
			// this can reassign the question to another exam.
			string sql = "update QuestionTf set title=@title,itemA=@itemA,itemB=@itemB,itemC=@itemC,itemD=@itemD,answer=@answer,analysis=@analysis,idx=@idx,examId=@examId,storageImageId=@storageImageId,itemE=@itemE,itemF=@itemF,itemG=@itemG,itemH=@itemH,storageFileId=@storageFileId,storageVideoId=@storageVideoId  where id=@id";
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
			// @id at index 16 only picks the row to change and is not itself written.
			param[16].Value = entity.id;
			return SQLiteHelper.ExecuteNonQuery(sql, param);
		}
		public int delete(int id)
		{
			string sql = "delete from questionTf where id=@id";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@id", System.Data.DbType.Int32,  4),
			};
			param[0].Value = id;
			return SQLiteHelper.ExecuteNonQuery(sql, param);
		}

		public int deleteByExamId(int examId)
		{
			// Removes all rows for the exam at once; an exam with no questions affects no rows and
			// raises no error.
			string sql = "delete from questionTf where examId=@examId";
			SQLiteParameter[] param = new SQLiteParameter[] {
				new SQLiteParameter("@examId", System.Data.DbType.Int32,  4),
			};
			param[0].Value = examId;
			return SQLiteHelper.ExecuteNonQuery(sql, param);
		}
	}
}
