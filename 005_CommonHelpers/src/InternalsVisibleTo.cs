// WFX's ConsolePictureBox makes its HProxyConsoleSettings with the marker constructor and checks Marker,
// both internal here.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("WFX")]
