/*
 * A model with empty initialise and dispose hooks and no fields of its own.
 */
using PrivoVel.Common.Extensions;
using UnityEngine;

namespace GartaZa
{
    public class AlbumDetailModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {

        }
    }
}
