using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.UI
{
    public static class TextPresets
    {
        public static string CRYSTALS;
        public static string Get(string key) { throw new System.NotImplementedException(); }
        public static string FREE;
        public static string WATCH_VIDEO;
        public static string REFUEL_THE_ROVER;
        public static string GET_FREE_CRYSTALS;
        public static string GET_FREE_COINS;
        public static string COINS;
        public static string Like_the_game;
        public static string Please_give_easy_answer;
        public static string Review;
        public static string Do_you_mind_writing_review_GooglePlay;
        public static string Feedback;
        public static string Do_you_mind_writing_a_short_feedback;
        public static string Ads_will_be_removed;
        public static string GetFormat(string format, params object[] args) { throw new System.NotImplementedException(); }
        public static string TASK_COMPLETED;
    }
}

