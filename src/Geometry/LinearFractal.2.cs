namespace Fractals.Geometry {
    /// <summary>
    /// Called once for each computed fragment with its base line, shape and depth.
    /// </summary>
    public delegate void FractalFragmentCalculatedHandler(
        LinearFractal sender,
        FractalFragmentCalculatedEventArgs ea
    );
}
