// Stand-in for Unity.Mathematics: the one function src/ calls.
using System;

namespace Unity.Mathematics
{
    public static class math
    {
        /// <summary>Rounds half to even: 2.5 gives 2.</summary>
        public static float round(float x) => MathF.Round(x, MidpointRounding.ToEven);
    }
}
