/*
 * Maps the exam table to Exam objects through SQLiteHelper. Each method builds one SQL string and
 * a parameter array, fills the parameters from its argument or from entity fields, and passes both
 * to the helper. Reads come back as a DataTable, which DataToEntity<Exam>.FillModel turns into one
 * Exam or a list. Writes return the helper's ExecuteNonQuery result, except insert, which returns
 * the entity with its new id. The class keeps no state between calls, so the methods need no
 * particular order, and idx is the column that findAll sorts on and getMaxIdx reports.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace Dal
{
    public class ExamDal
    {
        /// <summary>
        /// Looks up one exam by primary key and returns null when the query yields no table or no
        /// row, so callers must check the result before using it.
        /// </summary>
        public Exam get(int id)
        {
            string sql = "select * from exam where id=@id";
            // Parameters bind by name, so the @id in the SQL text must match the name given here.
            SQLiteParameter[] pas = {
                                    new SQLiteParameter("@id",DbType.Int32,4)
                                };
            pas[0].Value = id;

            DataTable dt = SQLiteHelper.ExecuteQuery(sql, pas);
            if (dt != null && dt.Rows.Count > 0)
            {
                // id is the key, so at most one row is expected, and only the first row is
                // converted.
                return DataToEntity<Exam>.FillModel(dt.Rows[0]);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Writes every editable column of the exam whose id equals entity.id and returns the
        /// ExecuteNonQuery result; the id column itself is never changed.
        /// </summary>
        public int update(Exam entity)
        {
            string sql = "update Exam set scorePerQuestion=@scorePerQuestion,secondsPerQuestion=@secondsPerQuestion,rightAudioId = @rightAudioId, wrongAudioId = @wrongAudioId, rightColor = @rightColor, wrongColor = @wrongColor, secondsGotoNextQuestion = @secondsGotoNextQuestion, name = @name ,idx = @idx,answerWay = @answerWay,randomSelectedNumberRadio = @randomSelectedNumberRadio,randomSelectedNumberCheckbox = @randomSelectedNumberCheckbox,randomSelectedNumberTf = @randomSelectedNumberTf, user1AudioId = @user1AudioId , user2AudioId = @user2AudioId, user3AudioId = @user3AudioId, user4AudioId = @user4AudioId  where id=@id";
            // The index assignments below rely on this order, so pas[17] must stay @id. Adding a
            // column means changing the SQL, this array and the assignments together, keeping the
            // indexes aligned.
            SQLiteParameter[] pas = {
                                    new SQLiteParameter("@scorePerQuestion",DbType.Int32,4),
                                    new SQLiteParameter("@secondsPerQuestion",DbType.Int32,4),
                                    new SQLiteParameter("@rightAudioId",DbType.Int32,4),
                                    new SQLiteParameter("@wrongAudioId",DbType.Int32,4),
                                    new SQLiteParameter("@rightColor",DbType.String,20),
                                    new SQLiteParameter("@wrongColor",DbType.String,20),
                                    new SQLiteParameter("@secondsGotoNextQuestion",DbType.Int32,4),
                                    new SQLiteParameter("@name",DbType.String,100),
                                    new SQLiteParameter("@idx",DbType.Int32,4),
                                    new SQLiteParameter("@answerWay",DbType.Int32,4),
                                    new SQLiteParameter("@randomSelectedNumberRadio",DbType.Int32,4),
                                    new SQLiteParameter("@randomSelectedNumberCheckbox",DbType.Int32,4),
                                    new SQLiteParameter("@randomSelectedNumberTf",DbType.Int32,4),
                                    new SQLiteParameter("@user1AudioId",DbType.Int32,4),
                                    new SQLiteParameter("@user2AudioId",DbType.Int32,4),
                                    new SQLiteParameter("@user3AudioId",DbType.Int32,4),
                                    new SQLiteParameter("@user4AudioId",DbType.Int32,4),
                                    new SQLiteParameter("@id",DbType.Int32,4),
                                };
            // Each index matches the parameter declared in the same position above; for example,
            // pas[4] is @rightColor and receives entity.rightColor.
            pas[0].Value = entity.scorePerQuestion;
            pas[1].Value = entity.secondsPerQuestion;
            pas[2].Value = entity.rightAudioId;
            pas[3].Value = entity.wrongAudioId;
            pas[4].Value = entity.rightColor;
            pas[5].Value = entity.wrongColor;
            pas[6].Value = entity.secondsGotoNextQuestion;
            pas[7].Value = entity.name;
            pas[8].Value = entity.idx;
            pas[9].Value = entity.answerWay;
            pas[10].Value = entity.randomSelectedNumberRadio;
            pas[11].Value = entity.randomSelectedNumberCheckbox;
            pas[12].Value = entity.randomSelectedNumberTf;
            pas[13].Value = entity.user1AudioId;
            pas[14].Value = entity.user2AudioId;
            pas[15].Value = entity.user3AudioId;
            pas[16].Value = entity.user4AudioId;
            pas[17].Value = entity.id;

            return SQLiteHelper.ExecuteNonQuery(sql, pas);
        }

        /// <summary>
        /// Inserts the exam and stores the generated key in entity.id, returning the same object it
        /// was given.
        /// </summary>
        public Exam insert(Exam entity)
        {
                // Two statements run in one command: the insert, then select last_insert_rowid(),
                // which returns in one row the rowid SQLite assigned to the insert just made on
                // this connection.
                string sql = "insert into exam(scorePerQuestion,secondsPerQuestion,rightAudioId,wrongAudioId,rightColor,wrongColor,secondsGotoNextQuestion,name,idx,answerWay,randomSelectedNumberRadio,randomSelectedNumberCheckbox,randomSelectedNumberTf,user1AudioId,user2AudioId,user3AudioId,user4AudioId) values(@scorePerQuestion,@secondsPerQuestion,@rightAudioId,@wrongAudioId,@rightColor,@wrongColor,@secondsGotoNextQuestion,@name,@idx,@answerWay,@randomSelectedNumberRadio,@randomSelectedNumberCheckbox,@randomSelectedNumberTf,@user1AudioId,@user2AudioId,@user3AudioId,@user4AudioId);select last_insert_rowid();";
            // These are the same seventeen value parameters as in update, without @id, because
            // SQLite assigns the key.
            SQLiteParameter[] pas = {
                                    new SQLiteParameter("@scorePerQuestion",DbType.Int32,4),
                                    new SQLiteParameter("@secondsPerQuestion",DbType.Int32,4),
                                    new SQLiteParameter("@rightAudioId",DbType.Int32,4),
                                    new SQLiteParameter("@wrongAudioId",DbType.Int32,4),
                                    new SQLiteParameter("@rightColor",DbType.String,20),
                                    new SQLiteParameter("@wrongColor",DbType.String,20),
                                    new SQLiteParameter("@secondsGotoNextQuestion",DbType.Int32,4),
                                    new SQLiteParameter("@name",DbType.String,100),
                                    new SQLiteParameter("@idx",DbType.Int32,4),
                                    new SQLiteParameter("@answerWay",DbType.Int32,4),
                                    new SQLiteParameter("@randomSelectedNumberRadio",DbType.Int32,4),
                                    new SQLiteParameter("@randomSelectedNumberCheckbox",DbType.Int32,4),
                                    new SQLiteParameter("@randomSelectedNumberTf",DbType.Int32,4),
                                    new SQLiteParameter("@user1AudioId",DbType.Int32,4),
                                    new SQLiteParameter("@user2AudioId",DbType.Int32,4),
                                    new SQLiteParameter("@user3AudioId",DbType.Int32,4),
                                    new SQLiteParameter("@user4AudioId",DbType.Int32,4)
                                };
            pas[0].Value = entity.scorePerQuestion;
            pas[1].Value = entity.secondsPerQuestion;
            pas[2].Value = entity.rightAudioId;
            pas[3].Value = entity.wrongAudioId;
            pas[4].Value = entity.rightColor;
            pas[5].Value = entity.wrongColor;
            pas[6].Value = entity.secondsGotoNextQuestion;
            pas[7].Value = entity.name;
            pas[8].Value = entity.idx;
            pas[9].Value = entity.answerWay;
            pas[10].Value = entity.randomSelectedNumberRadio;
            pas[11].Value = entity.randomSelectedNumberCheckbox;
            pas[12].Value = entity.randomSelectedNumberTf;
            pas[13].Value = entity.user1AudioId;
            pas[14].Value = entity.user2AudioId;
            pas[15].Value = entity.user3AudioId;
            pas[16].Value = entity.user4AudioId;

            // ExecuteQuery is used instead of ExecuteNonQuery so that the trailing select's row
            // comes back as a table.
            DataTable dt = SQLiteHelper.ExecuteQuery(sql, pas);
            // The result column is named after the expression text, so this key must match
            // "last_insert_rowid()" exactly; adding an alias in the SQL means changing it here
            // too.
            entity.id = DataType.ToInt32(dt.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        
        
        /// <summary>
        /// Returns every exam, sorted by idx ascending.
        /// </summary>
        public List<Exam> findAll()
        {
            string sql = "select * from exam  order by idx asc";
            SQLiteParameter[] pas = { };
            DataTable dt = SQLiteHelper.ExecuteQuery(sql, pas);
            return DataToEntity<Exam>.FillModel(dt);
        }

        /// <summary>
        /// Returns the largest idx among exams, or 0 when none has one; for example, idx values 1,
        /// 3 and 7 give 7.
        /// </summary>
        public int getMaxIdx()
        {
            string sql = "select max(idx) as idx from exam ";
            SQLiteParameter[] pas = { };
            DataTable dt = SQLiteHelper.ExecuteQuery(sql, pas);
            if (dt == null || dt.Rows[0]==null)
            {
                return 0;
            }
            else
            {
                // max over an empty table still yields one row, with NULL in idx, which ADO.NET
                // reports as DBNull.Value; this branch turns that case into 0.
                if (dt.Rows[0]["idx"]==DBNull.Value || dt.Rows[0]["idx"] == null)
                {
                    return 0;
                }
                else
                {
                    // SQLite hands integers back as 64-bit values, so Convert.ToInt32 narrows the
                    // result to int.
                    return Convert.ToInt32(dt.Rows[0]["idx"]);
                }
            }
        }

        /// <summary>
        /// Removes the exam with this id and returns the ExecuteNonQuery result. The SQL names only
        /// the exam table, and QuestionCheckboxDal.deleteByExamId removes that exam's
        /// questionCheckbox rows separately.
        /// </summary>
        public int delete(int id)
        {
            string sql = "delete from exam where id=@id";
            SQLiteParameter[] pas = {
                                    new SQLiteParameter("@id",DbType.Int32,4)
                                };
            pas[0].Value = id;
            return SQLiteHelper.ExecuteNonQuery(sql, pas);
        }
    }
}
