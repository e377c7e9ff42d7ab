namespace GartaZa
{
    /// <summary>
    /// 数据变化的旧值和新值, the payload of PreferencesDispatcher
    /// </summary>
    public class ChangeValue<T>
    {
        public T oldValue;

        public T newValue;
    }
}
