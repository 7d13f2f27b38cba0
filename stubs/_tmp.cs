namespace System.Windows.Forms.DataVisualization.Charting { class _X {} }
namespace System.Management { class _X {} }
namespace System.Management { public class ManagementEventWatcher {} public class EventArrivedEventArgs {} }
