/*
 * A plain holder for four values, with no logic.
 */
using FairyGUI;
using UnityEngine;

namespace GartaZa
{
    public class LiveData
    {
        public int AD_num;
        public int progress;
        
        public int Singleprogress;
        
        public long LiveADTime;
    }
}
