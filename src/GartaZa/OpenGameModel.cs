/*
 * Model whose init, dispose and listener hooks are all empty, so it holds no state or
 * subscriptions.
 */
using DontConfuse;

namespace GartaZa
{
    public class OpenGameModel : BaseModel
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
