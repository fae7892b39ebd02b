/*
 * Stores QuestionTf rows for exams through QuestionTfDal. Inserts give each row the next idx
 * within its exam and then call ExamBll.updateTotal; the other methods pass straight to the data
 * layer.
 */
using Model;
using System.Collections.Generic;

namespace Bll
{
    public class QuestionTfBll
    {
        private readonly Dal.QuestionTfDal questionTfDal = new Dal.QuestionTfDal();
        private readonly ExamBll examBll = new ExamBll();
        public List<QuestionTf> findByExamId(int examId)
        {
            return questionTfDal.findByExamId(examId);
        }

        public QuestionTf insert(QuestionTf entity)
        {
            // A null result gives idx 1, otherwise the returned row's idx plus one, so 2 gives 3.
            QuestionTf maxEntity =questionTfDal.getByMaxIdx(entity.examId);
            if (maxEntity == null)
            {
                entity.idx = 1;
            }
            else
            {
                entity.idx = maxEntity.idx + 1;
            }

            // The entity returned by the data layer replaces the argument before its examId is
            // used.
            entity = questionTfDal.insert(entity);
            examBll.updateTotal(entity.examId);
            return entity;
        }

        public QuestionTf get(int id)
        {
            return questionTfDal.get(id);
        }

        public int update(QuestionTf questionTf)
        {
            return questionTfDal.update(questionTf);
        }

        public int deleteByExam(int examId)
        {
            return questionTfDal.deleteByExamId(examId);
        }

        public int delete(int id)
        {
            // Deletes by id only; no ExamBll call follows, unlike insert.
            return questionTfDal.delete(id);
        }
         

        public int getCountByExamId(int examId)
        {
            return questionTfDal.getCountByExamId(examId);
        }
    }
}
