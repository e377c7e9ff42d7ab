/*
 * Declares an empty Unity singleton type through SingletonUnity, with only a public parameterless
 * constructor.
 */
namespace GartaZa
{
	public class LoveLegendCore : SingletonUnity<LoveLegendCore>
	{
		public LoveLegendCore() { }
	}
}
