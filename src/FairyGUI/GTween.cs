namespace FairyGUI
{
    /// <summary>
    /// Callback definition for starting the tween.
    /// </summary>
    public delegate void GTweenCallback();
    /// <summary>
    /// Callback definition for starting the tween with specified tweener param.
    /// </summary>
    public delegate void GTweenCallback1(GTweener tweener);
}
