/*
 * Model for the secret albums screen; its init, dispose and listener hooks are all empty, so it
 * holds no state.
 */
namespace GartaZa
{
    public class SecretAlbumsModel : BaseModel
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
