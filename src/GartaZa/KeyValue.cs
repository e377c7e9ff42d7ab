namespace GartaZa
{
    //键值对
    public class KeyValue
    {
        //键
        public string key;

        //值
        public object value;
    }
}
