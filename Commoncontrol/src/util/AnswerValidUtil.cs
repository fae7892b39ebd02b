using System.Linq;

namespace Common.util
{
    /// <summary>
    /// Checks the answer of a question (already trimmed and upper-cased) against the options A to H;
    /// returns the message to show, or null when the answer is valid.
    /// </summary>
    public class AnswerValidUtil
    {
        private const string items = "ABCDEFGH";

        /// <summary>
        /// Single choice: exactly one option letter, e.g. "B".
        /// </summary>
        public static string radio(string answer)
        {
            if (string.IsNullOrEmpty(answer))
            {
                return "请填写答案；";
            }
            if (answer.Length != 1 || !items.Contains(answer[0]))
            {
                return "答案只能是A到H中的一个字母；";
            }
            return null;
        }

        /// <summary>
        /// Multiple choice: one or more option letters, each at most once, e.g. "AC".
        /// </summary>
        public static string checkbox(string answer)
        {
            if (string.IsNullOrEmpty(answer))
            {
                return "请填写答案；";
            }
            if (!answer.All(c => items.Contains(c)) || answer.Distinct().Count() != answer.Length)
            {
                return "答案只能是A到H中的字母，且不能重复；";
            }
            return null;
        }
    }
}
