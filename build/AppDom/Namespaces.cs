// Namespaces that the parts' files import but take no type from. Declaring them here makes the
// imports valid; nothing else is needed from them.
namespace ZaltaVex.AppDom.v5.Framework { }
namespace ZaltaVex.AppDom.v5.Resources { }
namespace ZaltaVex.AppDom.v5.Ribbon { }
namespace ZaltaVex.Licensing { }
namespace Elrora.Prompto { }
namespace Elrora.Shared.Threading { }
namespace Elrora.Shared.Settings { }
namespace Infragistics.Win.SuperToolTip { }
namespace Infragistics.Win.Gauge { }
