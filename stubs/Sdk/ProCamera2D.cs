// Stand-in for ProCamera2D's shake extension: no camera moves here, shakes are only counted.
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake
    {
        static readonly ProCamera2DShake instance = new ProCamera2DShake();

        public static ProCamera2DShake Instance { get { return instance; } }

        /// <summary>How many shakes were asked for.</summary>
        public int Shakes { get; private set; }

        public void Shake() { Shakes++; }
    }
}
