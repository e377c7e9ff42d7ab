namespace GartaZa
{
    /// <summary>
    /// 偏好数据变化的分发器, one per value type. Keys are the preference message names
    /// ("Preferences_" + key); the payload carries the old and the new value.
    /// </summary>
    public class PreferencesDispatcher<T> : BaseDispatcher<PreferencesDispatcher<T>, string, ChangeValue<T>>
    {
    }
}
