
/*
 * Model holding one public decimal, showDollar, which starts at zero; its hooks are empty.
 */
namespace GartaZa
{
    public class RainPlayModel : BaseModel
    {

        public decimal showDollar = 0;
        protected override void OnInit() { }

        protected override void OnDispose() { }

        protected override void AddListener() { }

        protected override void RemoveListener() { }

    }
}
