/*
 * Builds the question list for one exam. It loads the exam's QuestionRadio, QuestionCheckbox and
 * QuestionTf rows and has ListUtil.GetRandomList pick the number of each kind set in the exam's
 * randomSelected counts. Every picked row is then converted into a common Question carrying a type
 * label. The result holds the QuestionTf questions first, then QuestionRadio, then
 * QuestionCheckbox.
 */
using Common.util;
using Model;
using System.Collections.Generic;

namespace Bll
{
    public class QuestionBll
    {
        private QuestionRadioBll questionRadioBll = new QuestionRadioBll();
        private QuestionCheckboxBll questionCheckboxBll = new QuestionCheckboxBll();
        private QuestionTfBll questionTfBll = new QuestionTfBll();
        public List<Question> getQuestionList(Exam exam)
        {
            // Three separate queries, one per question table, each filtered by the exam id.
            List<QuestionRadio> listRadio =  questionRadioBll.findByExamId(exam.id);
            List<QuestionCheckbox> listCheckbox = questionCheckboxBll.findByExamId(exam.id);
            List<QuestionTf> listTf = questionTfBll.findByExamId(exam.id);
            // The merged list is filled below in a fixed order by kind, not shuffled across kinds.
            List<Question> list = new List<Question>();
            listRadio = ListUtil.GetRandomList<QuestionRadio>(listRadio, exam.randomSelectedNumberRadio);//随机选出试题数
            listCheckbox = ListUtil.GetRandomList<QuestionCheckbox>(listCheckbox, exam.randomSelectedNumberCheckbox);//随机选出试题数
            listTf = ListUtil.GetRandomList<QuestionTf>(listTf, exam.randomSelectedNumberTf);//随机选出试题数
            foreach (QuestionTf qtf in listTf)
            {//把判断题转换为question
                // Fields are copied one by one, including idx and the image, file and video
                // storage ids, so each Question keeps its position within its own kind and its
                // media references; examId comes from the exam argument rather than the row.
                Question q = new Question();
                q.title = qtf.title;
                q.itemA = qtf.itemA;
                q.itemB = qtf.itemB;
                q.itemC = qtf.itemC;
                q.itemD = qtf.itemD;
                q.answer = qtf.answer;
                q.analysis = qtf.analysis;
                // Once the kinds are merged into one list, this label is the only field that tells
                // them apart.
                q.type = "判断题";
                q.examId = exam.id;
                q.storageImageId = qtf.storageImageId;
                q.itemE = qtf.itemE;
                q.itemF = qtf.itemF;
                q.itemG = qtf.itemG;
                q.itemH = qtf.itemH;
                q.idx = qtf.idx;
                q.storageFileId = qtf.storageFileId;
                q.storageVideoId = qtf.storageVideoId;
                list.Add(q);
            }
            foreach (QuestionRadio qr in listRadio)
            {//把单选也添加到list列表中
                // Same mapping as for QuestionTf, with this kind's own label.
                Question q = new Question();
                q.title = qr.title;
                q.itemA = qr.itemA;
                q.itemB = qr.itemB;
                q.itemC = qr.itemC;
                q.itemD = qr.itemD;
                q.answer = qr.answer;
                q.analysis = qr.analysis;
                q.type = "单选题";
                q.examId = exam.id;
                q.storageImageId = qr.storageImageId;
                q.itemE = qr.itemE;
                q.itemF = qr.itemF;
                q.itemG = qr.itemG;
                q.itemH = qr.itemH;
                q.idx = qr.idx;
                q.storageFileId = qr.storageFileId;
                q.storageVideoId = qr.storageVideoId;
                list.Add(q);
            }
            foreach (QuestionCheckbox qc in listCheckbox)
            {//把多选也添加到list列表中
                // Same mapping again, labelled for this kind; the options through itemH are
                // carried over like the others.
                Question q = new Question();
                q.title = qc.title;
                q.itemA = qc.itemA;
                q.itemB = qc.itemB;
                q.itemC = qc.itemC;
                q.itemD = qc.itemD;
                q.answer = qc.answer;
                q.analysis = qc.analysis;
                q.type = "多选题";
                q.examId = exam.id;
                q.storageImageId = qc.storageImageId;
                q.itemE = qc.itemE;
                q.itemF = qc.itemF;
                q.itemG = qc.itemG;
                q.itemH = qc.itemH;
                q.idx = qc.idx;
                q.storageFileId = qc.storageFileId;
                q.storageVideoId = qc.storageVideoId;
                list.Add(q);
            }
            // The list can be shorter than the exam's totalQuestion if a table holds fewer rows
            // than requested, depending on what GetRandomList returns.
            return list;
        }
    }
}
