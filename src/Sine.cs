namespace Experiment.Tween
{
    /// <summary>
    /// Sine easing on the signature of EaseDelegate: t elapsed time, b start value, c change, d
    /// duration. EaseInOut gives b at t = 0 and b + c at t = d.
    /// </summary>
    public static class Sine
    {
        public static double EaseInOut(double t, double b, double c, double d)
        {
            return -c / 2 * (System.Math.Cos(System.Math.PI * t / d) - 1) + b;
        }
    }
}
