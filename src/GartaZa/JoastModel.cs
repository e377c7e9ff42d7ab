/*
 * Holds at most one pending toast. AddTips ignores new toasts while one is queued, and GetTips
 * hands the queued toast out, or null when there is none.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GartaZa
{
    public class JoastModel : BaseModel
    {
        private Queue<JoastData> tipsDatas = new Queue<JoastData>();

        #region Protected Methods

        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }

        #endregion // Protected Methods

        #region Public Methods

        public void AddTips(JoastData joastData)
        {
            // A toast that arrives while another is still queued is dropped, not kept for later.
            if (tipsDatas.Count>0)
            {
                return;
            }
            tipsDatas.Enqueue(joastData);
        }

        public JoastData GetTips()
        {
            if (tipsDatas.Count<=0)
            {
                return null;
            }

            return tipsDatas.Dequeue();
        }

        #endregion
    }
}
