#if NETFX_CORE
using RSG;
#endif


public class ES3XMLWriter
{
}
