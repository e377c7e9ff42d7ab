/*
 * A model whose lifecycle and listener hooks are all empty, so it holds no state and handles no
 * messages.
 */
namespace GartaZa
{
    public class NewTaskModel : BaseModel
    {
        #region 生命周期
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
        #endregion
    }
}
