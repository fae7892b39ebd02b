/*
 * Stores QuestionRadio rows for exams through QuestionRadioDal. Each new row is numbered one past
 * the exam's highest idx, and ExamBll.updateTotal runs after inserts and single deletes.
 */
using Model;
using System.Collections.Generic;

namespace Bll
{
    public class QuestionRadioBll
    {
        private readonly Dal.QuestionRadioDal questionRadioDal = new Dal.QuestionRadioDal();
        private readonly ExamBll examBll = new ExamBll();
        public List<QuestionRadio> findByExamId(int examId)
        {
            return questionRadioDal.findByExamId(examId);
        }

        public QuestionRadio insert(QuestionRadio entity)
        {
            // No existing row means idx 1; otherwise one more than the returned row's idx, so an
            // exam whose top row has idx 9 gets 10.
            QuestionRadio maxEntity =questionRadioDal.getByMaxIdx(entity.examId);
            if (maxEntity == null)
            {
                entity.idx = 1;
            }
            else
            {
                entity.idx = maxEntity.idx + 1;
            }


            // The data layer's returned entity is used from here on, including for the examId
            // passed to ExamBll.
            entity = questionRadioDal.insert(entity);
            examBll.updateTotal(entity.examId);
            return entity;
        }

        public QuestionRadio get(int id)
        {
            return questionRadioDal.get(id);
        }

        public int update(QuestionRadio questionRadio)
        {
            // Writes the entity as is, keeping its idx and making no ExamBll call.
            return questionRadioDal.update(questionRadio);
        }

        public int delete(int id)
        {
            // Loading the row before deleting it keeps its examId available for the call that
            // follows.
            QuestionRadio entity = questionRadioDal.get(id);
            int examId = entity.examId;
            int count=questionRadioDal.delete(id);
            examBll.updateTotal(examId);
            return count;
        }

        public int deleteByExam(int examId)
        {
            // Removes all rows of the exam and returns the data layer's result without calling
            // ExamBll.
            return questionRadioDal.deleteByExamId(examId);
        }

        public int getCountByExamId(int examId)
        {
            return questionRadioDal.getCountByExamId(examId);
        }
    }
}
