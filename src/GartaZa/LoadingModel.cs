/// <summary>
/// 热更新优化
/// </summary>
namespace GartaZa
{
    /// <summary>
    /// Keeps no state of its own, and both lifecycle overrides have empty bodies.
    /// </summary>
    public class LoadingModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }
    }

}
