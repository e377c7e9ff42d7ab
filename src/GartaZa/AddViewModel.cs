using Newtonsoft.Json.Linq;
using UnityEngine;
using ZM;
using ZM.DataSaveUtils;
using ZM.Dispatcher;
using ZM.Extention;

namespace GartaZa
{
    /// <summary>
    /// Data holder for the add-view module. It has no state and no listeners.
    /// </summary>
    public class AddViewModel : BaseModel
    {
        protected override void OnInit()
        {

        }

        protected override void OnDispose()
        {
        }

        protected override void AddListener()
        {
            
        }

        protected override void RemoveListener()
        {
        }
        
    }
}
