// Stand-in for ProCamera2D's shake extension: there is no camera to move here.
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake
    {
        static readonly ProCamera2DShake instance = new ProCamera2DShake();

        public static ProCamera2DShake Instance { get { return instance; } }

        public void Shake() { }
    }
}
