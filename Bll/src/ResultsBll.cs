/*
 * Reads and writes exam results through ResultsDal and adds page-count and percentage arithmetic
 * on top. Pages are counted from the number of results for an exam, while rankings, score-range
 * counts and totals are fetched per DControl.
 */
using Model;
using Model.dto;
using System;
using System.Collections.Generic;

namespace Bll
{
    public class ResultsBll
    {
        private Dal.ResultsDal resultsDal = new Dal.ResultsDal();
 
        public ResultsDto get(int id)
        {
            // Returns the DTO form, whereas insert and update work on Results.
            return resultsDal.get(id);
        }

        public Results insert(Results entity)
        {
            return resultsDal.insert(entity);
        }

        public int getPageCount(int pageSize, int examId)
        {
            int totalCount = getCountByExamId(examId);
            // Rounds up so a partial last page still counts: 23 results at 10 per page give
            // ceil(2.3) = 3 pages, and 0 results give 0.
            return Convert.ToInt32(Math.Ceiling(totalCount * 1.0 / pageSize));
        }

        /// <summary>
        /// 获取总共的记录数
        /// </summary>
        /// <param name="examId"></param>
        /// <returns></returns>
        private int getCountByExamId(int examId)
        {
            return resultsDal.getCountByExamId(examId);
        }
    
        /// <summary>
        /// 获取下一页记录
        /// </summary>
        /// <param name="currPage"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public List<ResultsDto> getNextPage(int currPage, int pageSize, int examId)
        {
            // currPage, pageSize and examId are passed on as they are; turning them into an offset
            // is left to the data layer.
            return resultsDal.getNextPage(currPage, pageSize, examId);
        }

        public int delete(int id)
        {
            return resultsDal.delete(id);
        }

        public List<ResultsDto> getResultsRanking(DControl currDControl)
        {
            return resultsDal.getResultsRanking(currDControl);
        }

        public ResultsDto getByFromRanking(DControl ctl)
        {
              return resultsDal.getByFromRanking(ctl);
        }

        public Results update(Results results)
        {
            resultsDal.update(results);
            // The caller's object is returned, not a reloaded row.
            return results;
        }

        public int getPeopleOfScoreRange(DControl ctl)
        {
            return resultsDal.getPeopleOfScoreRange(ctl);
        }

        public double getPercentOfScoreRange(DControl ctl)
        {
            // Both counts use the same DControl, so the percentage relates the score range to that
            // control's total.
            int people = resultsDal.getPeopleOfScoreRange(ctl);
            int total = getTotalByExamId(ctl);
            double percent = 0;
            // With a total of 0 the result stays 0 instead of dividing by zero; otherwise 7 of 30,
            // for example, gives 23.33 after rounding to two decimals.
            if (total>0)
            {
                 percent= Math.Round(100.0 * people / total,2);
            }
            return percent;
        }

        public int getTotalByExamId(DControl ctl)
        {
            return resultsDal.getTotalByExamId(ctl);
        }
    }
}
