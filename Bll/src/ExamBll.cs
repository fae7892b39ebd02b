/*
 * Manages exams. It reads and updates them, lists them with derived totals and numbers new exams
 * after the current maximum. On delete it first removes the exam's QuestionRadio, QuestionCheckbox
 * and QuestionTf rows and its results, and only then the exam row.
 */
using Model;
using System.Collections.Generic;

namespace Bll
{
    public class ExamBll
    {
        private Dal.ExamDal examDal = new Dal.ExamDal();
        private Dal.QuestionRadioDal questionRadioDal = new Dal.QuestionRadioDal();
        private Dal.QuestionCheckboxDal questionCheckboxDal = new Dal.QuestionCheckboxDal();
        private Dal.QuestionTfDal questionTfDal = new Dal.QuestionTfDal();
        private Dal.ResultsDal resultsDal = new Dal.ResultsDal();

        public Exam get(int id)
        {
            return examDal.get(id);
        }

        public Exam update(Exam exam)
        {
            examDal.update(exam);
            return exam;
        }

        public void updateTotal(int examId)
        {
        }

        public int delete(int id)
        {
             // Dependent rows go first so that no question or result is left pointing at a deleted
             // exam; the return value is only the count from the exam delete itself.
             questionRadioDal.deleteByExamId(id);
             questionCheckboxDal.deleteByExamId(id);
            questionTfDal.deleteByExamId(id);
            resultsDal.deleteByExamId(id);
            return examDal.delete(id);
        }

        public List<Exam> findAll()
        {
            List<Exam> list = examDal.findAll();
            foreach (Exam ex in list)
            {
                // Totals are computed in memory, not stored: for example 5 + 10 + 5 selected
                // questions at 2 points each give totalQuestion 20 and totalScore 40.
                ex.totalQuestion = ex.randomSelectedNumberTf + ex.randomSelectedNumberRadio + ex.randomSelectedNumberCheckbox;
                ex.totalScore = ex.totalQuestion * ex.scorePerQuestion;
            }
            return list;
        }

        public Exam insert(Exam exam)
        {
            int max = getMaxIdx();
            // A max of 0 or below, as when no exams exist yet, starts numbering at 1; otherwise
            // the new exam goes one past the max, so 7 gives 8.
            if (max>0)
            {
                max++;
            }
            else
            {
                max = 1;
            }
            
            exam.idx = max;
            return examDal.insert(exam);
        }

        private int getMaxIdx()
        {
            return examDal.getMaxIdx();
        }
    }
}
