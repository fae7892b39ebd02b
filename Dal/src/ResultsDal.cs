/*
 * Reads and writes exam results in a SQLite table through SQLiteHelper, passing every value as a
 * parameter. Read queries left join the user table so each result also carries that user's name,
 * head image, sex, age, mobile and creation time, and DataToEntity maps the rows to ResultsDto.
 * The ranking and counting methods take their settings from a DControl: dataSourcePageId picks the
 * exam, and a value of 0 or less drops the exam filter so the whole table is used. Ranking order
 * is highest score first, and on equal scores the shorter takeTime comes first.
 */
using Model;
using Model.dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;

namespace Dal
{
    public class ResultsDal
    {
        /// <summary>
        /// Fetches one result with its user's profile fields, or null when no result has this id.
        /// </summary>
        public ResultsDto get(int id)
        {
            string cmdText = "select results.*,user.realname,user.headimg,user.sex,user.age,user.mobile,user.createTime from results left join user on results.userid=user.id where results.id=@id";
            SQLiteParameter[] param = new SQLiteParameter[]{
                new SQLiteParameter("@id", DbType.Int32, 4)
            };
            param[0].Value = id;
            //设置参数的值
            DataTable dt = SQLiteHelper.ExecuteQuery(cmdText, param);
            // Only the first row is mapped, and the id is the key, so at most one row can match.
            // If the user row is missing, the left join still returns the result with empty user
            // columns.
            if (dt != null && dt.Rows.Count > 0)
            {
                return DataToEntity<ResultsDto>.FillModel(dt.Rows[0]);
            }

            return null;

        }

        /// <summary>
        /// Writes every field except id and lets SQLite assign the id.
        /// </summary>
        public Results insert(Model.Results entity)
        {
            //写查询sql语句
            string cmdText = "insert into Results(examId,userId,score,takeTime,startTime,endTime,guid,scoreList) values(@examId,@userId,@score,@takeTime,@startTime,@endTime,@guid,@scoreList);select last_insert_rowid();";
            //设置参数
            SQLiteParameter[] param = new SQLiteParameter[]{
                new SQLiteParameter("@examId", DbType.Int32, 4),                    new SQLiteParameter("@userId", DbType.Int32, 4),                    new SQLiteParameter("@score", DbType.Int32, 4)               ,  new SQLiteParameter("@takeTime", DbType.Int32, 4),                    new SQLiteParameter("@startTime", DbType.Int32, 4),                    new SQLiteParameter("@endTime", DbType.Int32, 4),                     new SQLiteParameter("@guid", DbType.String, 32),
                new SQLiteParameter("@scoreList", DbType.String, 200)
            };
            //设置参数的值
            param[0].Value = entity.examId;
            param[1].Value = entity.userId;
            param[2].Value = entity.score;
            param[3].Value = entity.takeTime;
            param[4].Value = entity.startTime;
            param[5].Value = entity.endTime;
            param[6].Value = entity.guid;
            param[7].Value = entity.scoreList;

            //执行
            DataTable dt = SQLiteHelper.ExecuteQuery(cmdText, param);
            // The batch ends with select last_insert_rowid(), so the single returned row holds the
            // new id under a column named after that expression text.
            // The passed entity is updated in place with the new id, and the same object is
            // returned.
            entity.id = DataType.ToInt32(dt.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        /// <summary>
        /// Overwrites all eight data columns of the row matching entity.id, so fields left unset on
        /// the entity are written as they stand.
        /// </summary>
        public int update(Model.Results entity)
        {
            //写查询sql语句
            string cmdText = "update Results set examId=@examId,userId=@userId,score=@score  ,takeTime=@takeTime,startTime=@startTime,endTime=@endTime,guid=@guid,scoreList=@scoreList  where id=@id";
            //设置参数
            SQLiteParameter[] param = new SQLiteParameter[]{
                new SQLiteParameter("@examId", DbType.Int32, 4),                    new SQLiteParameter("@userId", DbType.Int32, 4),                    new SQLiteParameter("@score", DbType.Int32, 4),                                      new SQLiteParameter("@takeTime", DbType.Int32, 4),                    new SQLiteParameter("@startTime", DbType.Int32, 4),                    new SQLiteParameter("@endTime", DbType.Int32, 4),                     new SQLiteParameter("@guid", DbType.String, 255),                     new SQLiteParameter("@scoreList", DbType.String, 255),                 new SQLiteParameter("@id", DbType.Int32, 4)
            };
            //设置参数的值
            param[0].Value = entity.examId;
            param[1].Value = entity.userId;
            param[2].Value = entity.score;
            param[3].Value = entity.takeTime;
            param[4].Value = entity.startTime;
            param[5].Value = entity.endTime;
            param[6].Value = entity.guid;
            param[7].Value = entity.scoreList;
            param[8].Value = entity.id;
            //执行
            // The number of rows changed, which is 0 when no result has this id.
            return SQLiteHelper.ExecuteNonQuery(cmdText, param);
        }

        public int delete(int id)
        {
            //写查询sql语句
            string cmdText = "delete from results where id=@id";
            //设置参数
            SQLiteParameter[] param = new SQLiteParameter[]{
                new SQLiteParameter("@id", DbType.Int32, 4)
            };
            //设置参数的值
            param[0].Value = id;
            //执行
            // The number of rows removed, which is 0 when the id does not exist.
            return SQLiteHelper.ExecuteNonQuery(cmdText, param);
        }


        //获取某种排列的考试结果
        public List<ResultsDto> getResultsRanking(DControl currDControl)
        {
            // Defaults return ranks 1 to 10 when the control gives no usable range.
            int start = 0;
            int pageSize = 10;
            int examId = currDControl.dataSourcePageId;
            // Ranks are 1-based and the offset is 0-based, so rank 3 becomes offset 2.
            if (currDControl.fromRanking > 0)
            {
                start = currDControl.fromRanking - 1;
            }
            // The page holds ranks fromRanking to toRanking inclusive. For example, 3 to 7 gives
            // offset 2 and size 5. If toRanking is below fromRanking, the size stays 10. With
            // fromRanking 0 and toRanking 5, the offset is 0 and the size is 6.
            if ((currDControl.toRanking - currDControl.fromRanking + 1) > 0)
            {
                pageSize = currDControl.toRanking - currDControl.fromRanking + 1;
            }

            //设置参数
            List<SQLiteParameter> param = new List<SQLiteParameter>();
            param.Add(new SQLiteParameter("@start", DbType.Int32, 4) { Value = start });
            param.Add(new SQLiteParameter("@pageSize", DbType.Int32, 4) { Value = pageSize });
            String cmdText = "select results.*,user.realname,user.headimg,user.sex,user.age,user.mobile,user.createTime   from Results left join User on Results.userId=User.id ";
            // The exam parameter is added only when the where clause is added, so the text and the
            // parameter list always match.
            if (examId > 0)
            {
                param.Add(new SQLiteParameter("@examId", DbType.Int32, 4) { Value = examId });
                cmdText += "  where Results.examId=@examId";
            }
            // In SQLite's "limit a,b" form, a is the number of rows skipped and b is the most rows
            // returned.
            cmdText += " order by  Results.score desc,Results.takeTime asc limit @start,@pageSize";

            //执行
            DataTable dt = SQLiteHelper.ExecuteQuery(cmdText, param.ToArray());
            // Gives a list with one entry per row, in ranking order.
            return DataToEntity<ResultsDto>.FillModel(dt);
        }

        //返回成绩中指定名次(如果考试中没有 就返回为空)
        public ResultsDto getByFromRanking(DControl currDControl)
        {
            // Uses the same ordering and exam filter as getResultsRanking, but takes only
            // fromRanking and returns the single result at that rank.
            int start = 0;
            int examId = currDControl.dataSourcePageId;
            if (currDControl.fromRanking > 0)
            {
                start = currDControl.fromRanking - 1;
            }


            //设置参数
            List<SQLiteParameter> param = new List<SQLiteParameter>();
            param.Add(new SQLiteParameter("@start", DbType.Int32, 4) { Value = start });
            String cmdText = "select results.*,user.realname,user.headimg,user.sex,user.age,user.mobile,user.createTime from Results left join User on Results.userId=User.id ";
            if (examId > 0)
            {
                param.Add(new SQLiteParameter("@examId", DbType.Int32, 4) { Value = examId });
                cmdText += "  where Results.examId=@examId";
            }
            // The fixed count of 1 returns only the row at the computed offset.
            cmdText += " order by Results.score desc,Results.takeTime asc limit @start,1";

            //执行
            DataTable dt = SQLiteHelper.ExecuteQuery(cmdText, param.ToArray());
            // Returns null when the exam has fewer results than the requested rank, for example
            // rank 5 when only 4 results exist.
            if (dt != null && dt.Rows.Count > 0)
            {
                return DataToEntity<ResultsDto>.FillModel(dt.Rows[0]);
            }

            return null;
        }

        /// <summary>
        /// Pages through one exam's results, newest id first. Unlike the ranking methods, the exam
        /// filter is always applied here.
        /// </summary>
        public List<ResultsDto> getNextPage(int currPage, int pageSize, int examId)
        {
            // Pages are numbered from 1. For example, page 3 with size 10 skips 20 rows and
            // returns rows 21 to 30.
            int start = (currPage - 1) * pageSize;
            //写查询sql语句
            string cmdText = "select results.*,user.realname,user.headimg,user.sex,user.age,user.mobile,user.createTime   from Results left join User on Results.userId=User.id  where Results.examId=@examId order by Results.id desc limit @start,@pageSize";
            //设置参数
            List<SQLiteParameter> param = new List<SQLiteParameter>();
            SQLiteParameter startParam = new SQLiteParameter("@start", DbType.Int32, 4);
            startParam.Value = start;
            param.Add(startParam);
            SQLiteParameter pageSizeParam = new SQLiteParameter("@pageSize", DbType.Int32, 4);
            pageSizeParam.Value = pageSize;
            param.Add(pageSizeParam);


            SQLiteParameter examIdParam = new SQLiteParameter("@examId", DbType.Int32, 4);
            examIdParam.Value = examId;
            param.Add(examIdParam);

            //执行
            DataTable dt = SQLiteHelper.ExecuteQuery(cmdText, param.ToArray());
            return DataToEntity<ResultsDto>.FillModel(dt);
        }

        /// <summary>
        /// Counts the results of one exam, using the exam id as given with no check that it is
        /// positive.
        /// </summary>
        public int getCountByExamId(int examId)
        {
            string cmdText = "select count(*) from Results where examId=@examId  ";
            SQLiteParameter[] param = new SQLiteParameter[]{
                new SQLiteParameter("@examId", DbType.Int32, 4)
            };
            param[0].Value = examId;
            //执行
            // count(*) always yields one row, so the value is 0 rather than null when the exam has
            // no results.
            return Convert.ToInt32(SQLiteHelper.ExecuteScalar(cmdText, param));
        }

        public int deleteByExamId(int examId)
        {
            //写查询sql语句
            string cmdText = "delete from results where examId=@examId";
            //设置参数
            SQLiteParameter[] param = new SQLiteParameter[]{
                new SQLiteParameter("@examId", DbType.Int32, 4)
            };
            //设置参数的值
            param[0].Value = examId;
            //执行
            // Removes every result of the exam and returns how many were deleted.
            return SQLiteHelper.ExecuteNonQuery(cmdText, param);
        }

        //获取分数范围内的人数
        public int getPeopleOfScoreRange(DControl ctl)
        {
            // Counts results whose score lies in a range that includes both ends. For example, 60
            // to 80 counts scores of exactly 60 and exactly 80. If startScore is above endScore,
            // the count is 0.
            int examId = ctl.dataSourcePageId;
            List<SQLiteParameter> param = new List<SQLiteParameter>();
            param.Add(new SQLiteParameter("@startScore", DbType.Int32, 4) { Value = ctl.startScore });
            param.Add(new SQLiteParameter("@endScore", DbType.Int32, 4) { Value = ctl.endScore });

            String cmdText = "select count(*) from Results  where score >= @startScore and score <= @endScore ";
            // The exam condition is joined with "and" because the score conditions already open
            // the where clause.
            if (examId > 0)
            {
                param.Add(new SQLiteParameter("@examId", DbType.Int32, 4) { Value = examId });
                cmdText += "  and  examId=@examId";
            }

            //执行
            return Convert.ToInt32(SQLiteHelper.ExecuteScalar(cmdText, param.ToArray()));
        }

        //获取总进度
        public int getTotalByExamId(DControl ctl )
        {
            // Counts results for the selected exam, or for the whole table when dataSourcePageId
            // is 0 or less.
            int examId = ctl.dataSourcePageId;
            List<SQLiteParameter> param = new List<SQLiteParameter>();

            // When no exam is chosen the parameter list stays empty, and an empty array is passed
            // with the plain count query.
            String cmdText = "select count(*) from Results  ";
            if (examId > 0)
            {
                param.Add(new SQLiteParameter("@examId", DbType.Int32, 4) { Value = examId });
                cmdText += "  where  examId=@examId";
            }


            //执行
            return Convert.ToInt32(SQLiteHelper.ExecuteScalar(cmdText, param.ToArray()));
        }




    }
}
