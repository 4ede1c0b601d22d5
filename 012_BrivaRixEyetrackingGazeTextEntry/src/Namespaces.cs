// Namespaces that the parts name only in using lines; nothing is used from them.
namespace BrivaRix.Core { }
namespace BrivaRix.Core.Events { }
namespace BrivaRix.Core.Extensions { }
namespace BrivaRix.Core.Support { }
namespace BrivaRix.Controls.WindowsForms { }
namespace BrivaRix.GazeControlsManager { }
namespace BrivaRix.Geometry.Shapes { }
namespace BrivaRix.Geometry.WindowsFormsHelper { }
namespace BrivaRix.Eyetracking.Eyetracker { }
namespace BrivaRix.Eyetracking.GazeControlsManager { }
namespace BrivaRix.Eyetracking.GazeTextEntry.GazeTextEditor { }
namespace BrivaRix.Eyetracking.YouTube.Log4Test { }
namespace QuariLix.Text { }
namespace QuariLix.Tools { }
namespace QuariLix.Controls.ProgressBars { }
