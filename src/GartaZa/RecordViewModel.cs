/*
 * Holds the list of record strings that RecordViewUICtrl appends to, keeping at most nine, and
 * that RecordViewUI shows.
 */
using System.Collections.Generic;
namespace GartaZa
{
    public class RecordViewModel : BaseModel
    {
        public List<string> recordList = new List<string>();
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
