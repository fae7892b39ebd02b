/*
 * Stores QuestionCheckbox rows for exams through QuestionCheckboxDal. Each new row gets the next
 * idx within its exam, and ExamBll.updateTotal is called after inserts and single deletes.
 */
using Model;
using System.Collections.Generic;

namespace Bll
{
    public class QuestionCheckboxBll
    {
        private readonly Dal.QuestionCheckboxDal questionCheckboxDal = new Dal.QuestionCheckboxDal();
        private readonly ExamBll examBll = new ExamBll();
        public List<QuestionCheckbox> findByExamId(int examId)
        {
            return questionCheckboxDal.findByExamId(examId);
        }

        public QuestionCheckbox insert(QuestionCheckbox entity)
        {
            // A null result starts numbering at 1; otherwise the new row goes one past the
            // returned row's idx, so 4 gives 5.
            QuestionCheckbox maxEntity = questionCheckboxDal.getByMaxIdx(entity.examId);
            if (maxEntity == null)
            {
                entity.idx = 1;
            }
            else
            {
                entity.idx = maxEntity.idx + 1;
            }
            // The entity returned by the data layer replaces the argument, and its examId is used
            // for the follow-up call.
            entity = questionCheckboxDal.insert(entity);
            examBll.updateTotal(entity.examId);
            return entity;
        }

        public QuestionCheckbox get(int id)
        {
            return questionCheckboxDal.get(id);
        }

        public int update(QuestionCheckbox questionCheckbox)
        {
            // Saves as given; idx is not recalculated and no ExamBll call follows.
            return questionCheckboxDal.update(questionCheckbox);
        }

        public int delete(int id)
        {
            // The row is loaded first because its examId is still needed after the row is gone.
            QuestionCheckbox entity = questionCheckboxDal.get(id);
            int examId = entity.examId;
            int count=questionCheckboxDal.delete(id);
            examBll.updateTotal(examId);
            return count;
        }

        public int deleteByExam(int examId)
        {
            // Bulk removal by exam returns the data layer's count and makes no ExamBll call.
            return questionCheckboxDal.deleteByExamId(examId);
        }

        public int getCountByExamId(int examId)
        {
            return questionCheckboxDal.getCountByExamId(examId);
        }
    }
}
