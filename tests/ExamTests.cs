using System;
using System.Collections.Generic;
using System.Linq;
using Bll;
using Model;
using Xunit;

public class ExamTests : DbFixture
{
    readonly ExamBll examBll = new ExamBll();

    /// <summary>
    /// Every question is worth 2 points.
    /// </summary>
    Exam newExam(int radio = 0, int checkbox = 0, int tf = 0) =>
        examBll.insert(new Exam { name = "exam", scorePerQuestion = 2, randomSelectedNumberRadio = radio, randomSelectedNumberCheckbox = checkbox, randomSelectedNumberTf = tf });

    [Fact]
    public void InsertTakesNextIdxAndUpdateIsSaved()
    {
        // The template has no exams, so idx starts at 1.
        Assert.Equal(1, newExam().idx);
        Exam exam = newExam();
        Assert.Equal(2, exam.idx);
        exam.name = "final";
        exam.rightColor = "#00FF00";
        examBll.update(exam);
        Exam read = examBll.get(exam.id);
        Assert.Equal(("final", "#00FF00", 2), (read.name, read.rightColor, read.idx));
        Assert.Null(examBll.get(999));
    }

    [Fact]
    public void FindAllWorksOutTotals()
    {
        newExam(radio: 10, checkbox: 5, tf: 5);
        Exam exam = examBll.findAll().Single();
        // 10 + 5 + 5 = 20 questions; 20 × 2 points = 40.
        Assert.Equal((20, 40), (exam.totalQuestion, exam.totalScore));
    }

    [Fact]
    public void DeleteRemovesQuestionsAndResults()
    {
        int examId = newExam().id, otherId = newExam().id;
        foreach (int id in new[] { examId, otherId })
        {
            new QuestionRadioBll().insert(new QuestionRadio { examId = id });
            new QuestionCheckboxBll().insert(new QuestionCheckbox { examId = id });
            new QuestionTfBll().insert(new QuestionTf { examId = id });
            new ResultsBll().insert(new Results { examId = id });
        }
        Assert.Equal(1, examBll.delete(examId));
        Assert.Null(examBll.get(examId));
        // A page count of 0 means no results are left for the exam.
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { new QuestionRadioBll().getCountByExamId(examId), new QuestionCheckboxBll().getCountByExamId(examId),
            new QuestionTfBll().getCountByExamId(examId), new ResultsBll().getPageCount(10, examId) });
        // The other exam keeps its questions.
        Assert.Equal(1, new QuestionTfBll().getCountByExamId(otherId));
    }

    [Fact] public void RadioBank() => questionBank(new QuestionRadioBll(), () => new QuestionRadio());
    [Fact] public void CheckboxBank() => questionBank(new QuestionCheckboxBll(), () => new QuestionCheckbox());
    [Fact] public void TfBank() => questionBank(new QuestionTfBll(), () => new QuestionTf());

    // insert numbers an exam's questions from 1, update is saved, the list follows idx, delete and count
    void questionBank(dynamic bll, Func<dynamic> make)
    {
        int examId = newExam().id;
        dynamic q1 = make(), q2 = make(), elsewhere = make();
        q1.examId = q2.examId = examId;
        elsewhere.examId = newExam().id;
        q1.title = "q1"; q2.title = "q2";
        // The other exam's question goes in first and q1 still gets idx 1, so numbering is per
        // exam.
        bll.insert(elsewhere); bll.insert(q1); bll.insert(q2);
        Assert.Equal(new[] { 1, 2 }, new int[] { q1.idx, q2.idx });
        q1.answer = "AC";
        Assert.Equal(1, bll.update(q1));
        Assert.Equal("AC", (string)bll.get(q1.id).answer);
        IEnumerable<dynamic> list = bll.findByExamId(examId);
        Assert.Equal(new[] { "q1", "q2" }, list.Select(q => (string)q.title));
        Assert.Equal(1, bll.delete(q1.id));
        Assert.Equal(1, bll.getCountByExamId(examId));
    }

    [Fact]
    public void QuestionListDrawsEachBanksCount()
    {
        Exam exam = newExam(radio: 2, checkbox: 1, tf: 3);
        for (int i = 0; i < 4; i++)
        {
            new QuestionRadioBll().insert(new QuestionRadio { examId = exam.id });
            new QuestionCheckboxBll().insert(new QuestionCheckbox { examId = exam.id });
            new QuestionTfBll().insert(new QuestionTf { examId = exam.id });
        }
        List<Question> list = new QuestionBll().getQuestionList(exam);
        // Each bank gives exactly its count (tf 3, radio 2, checkbox 1), tf first, then radio,
        // then checkbox.
        Assert.Equal(new[] { "判断题", "判断题", "判断题", "单选题", "单选题", "多选题" }, list.Select(q => q.type));
        // No question is drawn twice.
        Assert.Equal(6, list.Select(q => q.type + q.idx).Distinct().Count());
        // a bank smaller than its count gives all it has
        exam.randomSelectedNumberTf = 9;
        Assert.Equal(4, new QuestionBll().getQuestionList(exam).Count(q => q.type == "判断题"));
    }
}
