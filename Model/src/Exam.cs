/*
 * Exam definition combined with the live state of one sitting. The upper group of properties holds
 * settings: score and time limit per question, audio ids and colors for right and wrong answers,
 * the pause before the next question, list order, answer mode, random draw counts per question
 * type and four buzzer audio ids. The lower group holds progress: current question index, right
 * and wrong counts, score totals, per-user scores, countdowns, start and end times and overall
 * totals.
 */
using System.Collections.Generic;
using Model.dto;

namespace Model
{
    public class Exam
    {
        public int id { get; set; }//主键ID
        public string name { get; set; }//考试名称
        public int scorePerQuestion { get; set; }//每题得分
        public int secondsPerQuestion { get; set; }//每题限时
        public int rightAudioId { get; set; }//回答正确时提示语音
        public int wrongAudioId { get; set; }//回答错误时提示语音
        public string rightColor { get; set; }//回答正确时提示颜色
        public string wrongColor { get; set; }//回答错误时提示颜色
        public int secondsGotoNextQuestion { get; set; }//提示后几秒进入下题
        public int idx { get; set; }//考试列表的先后排列
        public int answerWay { get; set; }//答题方式
        public int randomSelectedNumberRadio { get; set; }//单选题随机选取N题
        public int randomSelectedNumberCheckbox { get; set; }//多选题随机选取N题
        public int randomSelectedNumberTf { get; set; }
        public int user1AudioId { get; set; }//抢答时的提示音频1
        public int user2AudioId { get; set; }//抢答时的提示音频2
        public int user3AudioId { get; set; }//抢答时的提示音频3
        public int user4AudioId { get; set; }//抢答时的提示音频4        

        /// <summary>
        /// From here down the properties hold progress and totals rather than settings; nothing in
        /// this class keeps them consistent with each other.
        /// </summary>
        public int currQuestionIndex { get; set; }//当前做到第几题，最常累积值
        public int totalAnswerRight { get; set; }
        public int totalAnswerWrong { get; set; }
        public int totalAnswerScore { get; set; }
        /// <summary>
        /// UserScore comes from Model.dto, which is why that namespace is imported; the list is
        /// null until something assigns it.
        /// </summary>
        public List<UserScore> scoreList { get; set; }

        public int leaveSecondsOfQuestion { get; set; }//本题剩余时间
        public int leaveSecondsGotoNextQuestion { get; set; }//多少秒进入下题
        public int startTime { get; set; }
        public int endTime { get; set; }

        public int totalScore { get; set; }
        public int totalQuestion { get; set; }
     }
}
