/*
 * Model for the album lock popup; both lifecycle hooks are empty.
 */
namespace GartaZa
{
    public class ScAlbumLockModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
