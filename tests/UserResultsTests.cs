/*
 * Exercises UserBll and ResultsBll against the database supplied through DbFixture, covering
 * insert, read, update, delete, paging, ranking and score-range statistics. The counts in each
 * test assume empty tables, as the opening zero page count asserts.
 */
using System.Linq;
using Bll;
using Model;
using Model.dto;
using Xunit;

public class UserResultsTests : DbFixture
{
    readonly UserBll userBll = new UserBll();
    readonly ResultsBll resultsBll = new ResultsBll();

    [Fact]
    public void UserInsertUpdateAndPages()
    {
        // With no users yet, a page size of 2 gives zero pages.
        Assert.Equal(0, userBll.getPageCount(2));
        User user = userBll.insert(new User { realname = "Ann", age = 30 });
        Assert.False(string.IsNullOrEmpty(userBll.get(user.id).createTime));
        user.realname = "Anna";
        user.mobile = "13800000000";
        userBll.update(user);
        User read = userBll.get(user.id);
        Assert.Equal(("Anna", "13800000000"), (read.realname, read.mobile));
        userBll.insert(new User { realname = "Bob" });
        userBll.insert(new User { realname = "Cy" });
        // Three users at two per page round up to 2 pages.
        Assert.Equal(2, userBll.getPageCount(2));
        Assert.Equal(new[] { "Cy", "Bob" }, userBll.getNextPage(1, 2).Select(u => u.realname));
        Assert.Equal(new[] { "Anna" }, userBll.getNextPage(2, 2).Select(u => u.realname));
        Assert.Equal(1, userBll.delete(user.id));
        Assert.Null(userBll.get(user.id));
    }

    /// <summary>
    /// Inserts a result with a fixed guid and returns the stored row, whose id the later reads use.
    /// </summary>
    Results result(int examId, int userId, int score, int takeTime) =>
        resultsBll.insert(new Results { examId = examId, userId = userId, score = score, takeTime = takeTime, guid = "g" });

    [Fact]
    public void ResultInsertGetAndPages()
    {
        int userId = userBll.insert(new User { realname = "Ann" }).id;
        Results first = result(1, userId, 80, 30);
        // User id 0 has no user row, so this result should come back with a null realname.
        result(1, 0, 70, 30);
        result(1, userId, 60, 30);
        result(2, userId, 90, 30);
        ResultsDto read = resultsBll.get(first.id);
        Assert.Equal((80, "Ann"), (read.score, read.realname));
        Assert.Null(resultsBll.get(999));
        // Exam 1 holds three results, so two per page gives 2 pages, and exam 2's result is not
        // counted.
        Assert.Equal(2, resultsBll.getPageCount(2, 1));
        // newest first; a result without its user is kept
        Assert.Equal(new[] { (60, "Ann"), (70, null) }, resultsBll.getNextPage(1, 2, 1).Select(r => (r.score, r.realname)));
        Assert.Equal(80, resultsBll.getNextPage(2, 2, 1).Single().score);
        first.score = 85;
        resultsBll.update(first);
        Assert.Equal(85, resultsBll.get(first.id).score);
        Assert.Equal(1, resultsBll.delete(first.id));
        Assert.Equal(1, resultsBll.getPageCount(2, 1));
    }

    [Fact]
    public void RankingAndScoreRange()
    {
        result(1, 0, 80, 50);
        result(1, 0, 90, 40);
        result(1, 0, 80, 20);
        result(1, 0, 60, 10);
        result(2, 0, 100, 10);
        var ranks = new DControl { dataSourcePageId = 1, fromRanking = 2, toRanking = 3 };
        // Exam 1 ranks by score descending, with ties going to the shorter takeTime: 90/40, 80/20,
        // 80/50, 60/10, so ranks 2 to 3 are the two 80s.
        Assert.Equal(new[] { (80, 20), (80, 50) }, resultsBll.getResultsRanking(ranks).Select(r => (r.score, r.takeTime)));
        Assert.Equal(20, resultsBll.getByFromRanking(ranks).takeTime);
        // Exam 1 has only four results, so rank 5 gives null.
        Assert.Null(resultsBll.getByFromRanking(new DControl { dataSourcePageId = 1, fromRanking = 5 }));
        // exam 0 ranks every exam
        Assert.Equal(100, resultsBll.getResultsRanking(new DControl()).First().score);

        var range = new DControl { dataSourcePageId = 1, startScore = 80, endScore = 90 };
        // Scores 80, 90 and 80 fall inside the inclusive 80 to 90 range, and 60 does not.
        Assert.Equal(3, resultsBll.getPeopleOfScoreRange(range));
        Assert.Equal(4, resultsBll.getTotalByExamId(range));
        // 3 of 4 results is 75 percent.
        Assert.Equal(75, resultsBll.getPercentOfScoreRange(range));
        // Exam 9 has no results, so the expected percentage is 0.
        Assert.Equal(0, resultsBll.getPercentOfScoreRange(new DControl { dataSourcePageId = 9, endScore = 100 }));
    }
}
