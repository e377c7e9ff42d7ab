
/*
 * Broadcast model whose init and dispose hooks are empty.
 */
namespace GartaZa
{
    public class BroadcastModel : BaseModel
    {
        protected override void OnInit()
        {
        }
        protected override void OnDispose()
        {
        }
    }
}
