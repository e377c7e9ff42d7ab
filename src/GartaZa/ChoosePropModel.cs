/*
 * Empty model: every lifecycle and listener override does nothing.
 */
namespace GartaZa
{
	public class ChoosePropModel : BaseModel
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
