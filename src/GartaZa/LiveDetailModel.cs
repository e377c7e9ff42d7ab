/// <summary>
/// 直播解锁
/// </summary>
namespace GartaZa
{
    /// <summary>
    /// Keeps no state of its own, and both of its lifecycle overrides have empty bodies.
    /// </summary>
    public class LiveDetailModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }
    }

}
