/*
 * A toast payload carrying text and animation timings, handed out from a small shared pool.
 * GetTips takes the first pooled object and overwrites all of its fields. Rest puts the object
 * back. The pool starts with two objects, so at most two can be out at once.
 */
using System;
using System.Collections.Generic;

namespace GartaZa
{
    public class JoastData
    {
        public string ValueStr;

        public float ShowTipsAniTime = 0.2f;
        public float TipsStayAniTime = 1f;
        public float TipsVanishTime = 1.5f;
        public int TipsVanishMoveDic = 100;

        private static List<JoastData> tempTipsData;

        public static JoastData GetTips(string val)
        {
            return GetTips(val, 0.2f, 1f, 1.5f, 100);
        }
        public static JoastData GetTips(string val, float ShowTipsAniTime, float TipsStayAniTime, float TipsVanishTime, int TipsVanishMoveDic)
        {
            if (tempTipsData == null)
            {
                List<JoastData> lstData = new List<JoastData>
                {
                    new JoastData(),
                    new JoastData()
                };
                tempTipsData = lstData;
            }
            
            // An empty pool yields null, for example on a third request before any object is
            // returned. Callers must check for it.
            if (tempTipsData.Count <= 0)
            {
                return null;
            }
            
            JoastData data = tempTipsData[0];
            tempTipsData.RemoveAt(0);
            data.ValueStr = val;
            data.ShowTipsAniTime = ShowTipsAniTime;
            data.TipsStayAniTime = TipsStayAniTime;
            data.TipsVanishTime = TipsVanishTime;
            data.TipsVanishMoveDic = TipsVanishMoveDic;
            return data;
        }

        //重置回队列
        public void Rest()
        {
            // Rest must run only after GetTips has created the pool. It should run once per object
            // taken, because the list accepts the same object twice.
            tempTipsData.Add(this);
        }
    }
}
