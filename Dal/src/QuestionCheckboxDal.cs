/*
 * Reads and writes questionCheckbox rows through SQLiteHelper, selecting rows by row id or by the
 * examId that ties each question to an exam. Each method builds a parameterized SQL string, binds
 * its values by name and passes both to the helper. Reads turn the resulting DataTable into
 * QuestionCheckbox objects with DataToEntity<QuestionCheckbox>.FillModel. The order of questions
 * within an exam comes from idx, which findByExamId sorts on and getByMaxIdx reports the maximum
 * of. The class holds no state, so calls need no particular order.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace Dal
{
    public class QuestionCheckboxDal
    {


        /// <summary>
        /// Returns the questions of one exam sorted by idx ascending, and never includes questions
        /// of other exams.
        /// </summary>
        public List<QuestionCheckbox> findByExamId(int examId)
        {
            string sql = "select * from questionCheckbox where examId=@examId order by idx asc";
            SQLiteParameter[] pas = { 
                                new SQLiteParameter("@examId",DbType.Int32,4)
                                };
            pas[0].Value = examId;


            DataTable dt = SQLiteHelper.ExecuteQuery(sql, pas);
            return DataToEntity<QuestionCheckbox>.FillModel(dt);
        }


        /// <summary>
        /// Returns an object built from a row whose only column is the largest idx among this
        /// exam's questions, because the query selects that aggregate alone under the alias idx.
        /// </summary>
        public QuestionCheckbox getByMaxIdx(int examId)
        {
            string sql = "select max(idx) as idx from QuestionCheckbox where examId=@examId";
            SQLiteParameter[] pas = {
                                    new SQLiteParameter("@examId",DbType.Int32,4)
                                };
            pas[0].Value = examId;

            // An aggregate without GROUP BY gives one row even when the exam has no questions,
            // with idx NULL in that row, so the null return below covers a missing table or row
            // rather than an empty exam.
            DataTable dt = SQLiteHelper.ExecuteQuery(sql, pas);
            if (dt == null || dt.Rows.Count <= 0)
            {
                return null;
            }

            return DataToEntity<QuestionCheckbox>.FillModel(dt.Rows[0]);

        }
        /// <summary>
        /// Looks up one question by its primary key.
        /// </summary>
        public QuestionCheckbox get(int id)
        {
            string sql = "select * from questionCheckbox where id=@id";
            SQLiteParameter[] pas = {
                                    new SQLiteParameter("@id",DbType.Int32,4)
                                };
            pas[0].Value = id;

            DataTable dt = SQLiteHelper.ExecuteQuery(sql, pas);

            // As in getByMaxIdx, an unknown id gives null.
            if (dt == null || dt.Rows.Count <= 0)
            {
                return null;
            }
            return DataToEntity<QuestionCheckbox>.FillModel( dt.Rows[0]);
        }

        /// <summary>
        /// Counts this exam's questions; count(*) always yields one row, so an unknown or empty
        /// exam gives 0. Convert.ToInt32 narrows the 64-bit scalar that SQLite returns.
        /// </summary>
        public int getCountByExamId(int examId)
        {
            string sql = "select count(*) from QuestionCheckbox where examId=@examId ";
            SQLiteParameter[] pas = { 
                                new SQLiteParameter("@examId",DbType.Int32,4)
                                };
            pas[0].Value = examId;

            return Convert.ToInt32(SQLiteHelper.ExecuteScalar(sql, pas));
        }


        /// <summary>
        /// Inserts the question and returns the same entity, with id set to the key SQLite
        /// assigned, read from the trailing select last_insert_rowid() in the same command.
        /// </summary>
        public QuestionCheckbox insert(QuestionCheckbox entity)
        {
            string sql = "insert into questionCheckbox(title,itemA,itemB,itemC,itemD,answer,analysis,idx,examId,storageImageId,itemE,itemF,itemG,itemH,storageFileId,storageVideoId) values(@title,@itemA,@itemB,@itemC,@itemD,@answer,@analysis,@idx,@examId,@storageImageId,@itemE,@itemF,@itemG,@itemH,@storageFileId,@storageVideoId);select last_insert_rowid();";
            // These positions fix the indexes used below; for example, pas[9] is @storageImageId
            // and pas[14] is @storageFileId. The item parameters are not contiguous, because itemE
            // to itemH come after storageImageId.
            SQLiteParameter[] pas = {
                                    new SQLiteParameter("@title",DbType.String,255),
                                    new SQLiteParameter("@itemA",DbType.String,255),
                                    new SQLiteParameter("@itemB",DbType.String,255),
                                    new SQLiteParameter("@itemC",DbType.String,255),
                                    new SQLiteParameter("@itemD",DbType.String,255),
                                    new SQLiteParameter("@answer",DbType.String,255),
                                    new SQLiteParameter("@analysis",DbType.String,255),
                                    new SQLiteParameter("@idx",DbType.Int32,4),
                                    new SQLiteParameter("@examId",DbType.Int32,4),
                                    new SQLiteParameter("@storageImageId",DbType.Int32,4),
                                    new SQLiteParameter("@itemE",DbType.String,255),
                                    new SQLiteParameter("@itemF",DbType.String,255),
                                    new SQLiteParameter("@itemG",DbType.String,255),
                                    new SQLiteParameter("@itemH",DbType.String,255),
                                    new SQLiteParameter("@storageFileId",DbType.Int32,4),
                                    new SQLiteParameter("@storageVideoId",DbType.Int32,4),
                                };
            // Values are set by index, matching the declaration order above; a shift in either
            // list would store values in the wrong columns.
            pas[0].Value = entity.title;
            pas[1].Value = entity.itemA;
            pas[2].Value = entity.itemB;
            pas[3].Value = entity.itemC;
            pas[4].Value = entity.itemD;
            pas[5].Value = entity.answer;
            pas[6].Value = entity.analysis;
            pas[7].Value = entity.idx;
            pas[8].Value = entity.examId;
            pas[9].Value = entity.storageImageId;
            pas[10].Value = entity.itemE;
            pas[11].Value = entity.itemF;
            pas[12].Value = entity.itemG;
            pas[13].Value = entity.itemH;
            pas[14].Value = entity.storageFileId;
            pas[15].Value = entity.storageVideoId;
            DataTable dt = SQLiteHelper.ExecuteQuery(sql, pas);
            // The row's only column is named after the expression text, so this key must match the
            // select in the SQL exactly.
            entity.id = DataType.ToInt32(dt.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        /// <summary>
        /// Rewrites every column of the row whose id equals entity.id, examId included, so an
        /// update can also move a question to another exam. It returns the ExecuteNonQuery result.
        /// </summary>
        public int update(QuestionCheckbox entity)
        {
            string sql = "update QuestionCheckbox set title=@title,itemA=@itemA,itemB=@itemB,itemC=@itemC,itemD=@itemD,answer=@answer,analysis=@analysis,idx=@idx,examId=@examId,storageImageId=@storageImageId,itemE=@itemE,itemF=@itemF,itemG=@itemG,itemH=@itemH,storageFileId=@storageFileId,storageVideoId=@storageVideoId  where id=@id";
            // These are the same sixteen parameters as in insert, plus @id last, so pas[16] must
            // stay the key.
            SQLiteParameter[] pas = {
                                     new SQLiteParameter("@title",DbType.String,255),
                                    new SQLiteParameter("@itemA",DbType.String,255),
                                    new SQLiteParameter("@itemB",DbType.String,255),
                                    new SQLiteParameter("@itemC",DbType.String,255),
                                    new SQLiteParameter("@itemD",DbType.String,255),
                                    new SQLiteParameter("@answer",DbType.String,255),
                                    new SQLiteParameter("@analysis",DbType.String,255),
                                    new SQLiteParameter("@idx",DbType.Int32,4),
                                    new SQLiteParameter("@examId",DbType.Int32,4),
                                    new SQLiteParameter("@storageImageId",DbType.Int32,4),
                                    new SQLiteParameter("@itemE",DbType.String,255),
                                    new SQLiteParameter("@itemF",DbType.String,255),
                                    new SQLiteParameter("@itemG",DbType.String,255),
                                    new SQLiteParameter("@itemH",DbType.String,255),
                                    new SQLiteParameter("@storageFileId",DbType.Int32,4),
                                    new SQLiteParameter("@storageVideoId",DbType.Int32,4),
                                    new SQLiteParameter("@id",DbType.Int32,4),
                                };
            pas[0].Value = entity.title;
            pas[1].Value = entity.itemA;
            pas[2].Value = entity.itemB;
            pas[3].Value = entity.itemC;
            pas[4].Value = entity.itemD;
            pas[5].Value = entity.answer;
            pas[6].Value = entity.analysis;
            pas[7].Value = entity.idx;
            pas[8].Value = entity.examId;
            pas[9].Value = entity.storageImageId;
            pas[10].Value = entity.itemE;
            pas[11].Value = entity.itemF;
            pas[12].Value = entity.itemG;
            pas[13].Value = entity.itemH;
            pas[14].Value = entity.storageFileId;
            pas[15].Value = entity.storageVideoId;
            pas[16].Value = entity.id;

            return SQLiteHelper.ExecuteNonQuery(sql, pas);
        }

        /// <summary>
        /// Removes one question by id and returns the ExecuteNonQuery result.
        /// </summary>
        public int delete(int id)
        {
            string sql = "delete from questionCheckbox where id=@id";
            SQLiteParameter[] pas = {
                                    new SQLiteParameter("@id",DbType.Int32,4)
                                };
            pas[0].Value = id;
            return SQLiteHelper.ExecuteNonQuery(sql, pas);
        }

        /// <summary>
        /// Removes every question whose examId matches, in one statement; ExamDal.delete removes
        /// the exam row itself.
        /// </summary>
        public int deleteByExamId(int examId)
        {
            string sql = "delete from questionCheckbox where examId=@examId";
            SQLiteParameter[] pas = {
                                       new SQLiteParameter("@examId",DbType.Int32,4)
                                   };
            pas[0].Value = examId;
            return SQLiteHelper.ExecuteNonQuery(sql, pas);
        }


    }
}
