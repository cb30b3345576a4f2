// Stand-in of the host framework (the instrument's application framework, which can't be had here):
// the interfaces, the data dictionary and its parameters, the service provider, the save/recall
// service, the remote-command tree, the trace enums, the start of the program, and empty
// placeholders of the physics layer that only the measurement receives.
namespace Agilent.SA.InstInterfaces
{
    using Agilent.SA.Ccl.Common;
    using Agilent.SA.UTRACE;

    public interface IApplicationInfo { }

    public interface IMeasurementInfo { }

    public interface IApplication
    {
        string Name { get; }
        IMeasurement CurrentMeasurement { get; set; }
        IDataDictionary DataDictionary { get; }
        void ExportTrace(ExportTraces trace, string file);
        void ImportTrace(WhichTrace trace, string file);
    }

    public interface IMeasurement
    {
        string Name { get; }
        string DisplayName { get; }
        string ScpiName { get; }
        int HelpContext { get; }
        IDataDictionary DataDictionary { get; }
        IMeasurementInfo MeasurementInfo { get; }
    }

    public interface IDataDictionary
    {
        object this[string key] { get; set; }
        void Add(string key, object value);
        void Preset();
    }

    public interface IBooleanParameter
    {
        string Key { get; set; }
        bool DefaultValue { get; set; }
        bool Value { get; set; }
        SaveRecallEnum SaveRecallType { get; set; }
    }
}

namespace Agilent.SA.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Agilent.SA.Ccl.Common;
    using Agilent.SA.InstInterfaces;

    public abstract class Parameter<T> : IPresettable
    {
        protected T _value;
        public string Key { get; set; }
        public T DefaultValue { get; set; }
        public virtual T Value { get { return _value; } set { _value = value; } }
        public void Preset() { Value = DefaultValue; }
    }

    public interface IPresettable { void Preset(); }

    public class IntParameter : Parameter<int>
    {
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public override int Value
        {
            get { return Math.Max(MinValue, Math.Min(MaxValue, _value)); }
            set { _value = value; }
        }
    }

    public class BooleanParameter : Parameter<bool>, IBooleanParameter
    {
        public SaveRecallEnum SaveRecallType { get; set; }
    }

    public class DataDictionary : Dictionary<string, object>, IDataDictionary
    {
        object IDataDictionary.this[string key]
        {
            get { object value; return TryGetValue(key, out value) ? value : null; }
            set { this[key] = value; }
        }

        public void Preset()
        {
            foreach (var parameter in Values.OfType<IPresettable>())
                parameter.Preset();
        }
    }
}

namespace Keysight.SA.Data
{
    using Agilent.SA.Data;

    public interface IEnumParameter { object Value { get; set; } }

    public class EnumParameter : Parameter<object>, IEnumParameter { }
}

namespace Agilent.SA.Util
{
    using Agilent.SA.InstInterfaces;

    public static class DataDictionaryExtensions
    {
        public static T SafeGet<T>(this IDataDictionary data, string key) where T : class
        {
            return data[key] as T;
        }
    }
}

namespace Agilent.SA.Ccl.Common
{
    public enum SaveRecallEnum { PersistentNoApp }
}

namespace Agilent.SA.Types
{
    public enum UiType { Xa, Other }
}

namespace Xsa.Measurement.Core
{
    using Agilent.SA.Types;

    public interface IPresentation { UiType CurrentPresentation { get; } }
}

namespace Agilent.SA.AppCommon
{
    using System.Collections.Generic;
    using Agilent.SA.Application.Controls;

    public enum SaveRecallPanelType { ExportData, ImportData }

    public interface ISaveRecallService { }

    public interface ISaveRecallUI
    {
        void Register(SaveRecallPanelType type, string appName, SoftPanel panel);
        SoftPanel GetPanel(SaveRecallPanelType type, string appName);
    }

    public class SaveRecallService : ISaveRecallService, ISaveRecallUI
    {
        private readonly Dictionary<string, SoftPanel> m_panels = new Dictionary<string, SoftPanel>();

        public void Register(SaveRecallPanelType type, string appName, SoftPanel panel)
        {
            m_panels[type + "/" + appName] = panel;
        }

        public SoftPanel GetPanel(SaveRecallPanelType type, string appName)
        {
            SoftPanel panel;
            return m_panels.TryGetValue(type + "/" + appName, out panel) ? panel : null;
        }
    }
}

namespace Agilent.SA.Instr.Core
{
    using System;
    using System.Collections.Generic;
    using Agilent.SA.AppCommon;

    public static class InstrumentServiceProvider
    {
        private static readonly Dictionary<Type, object> s_services = new Dictionary<Type, object>
        {
            { typeof(ISaveRecallService), new SaveRecallService() },
        };

        public static T GetService<T>() where T : class
        {
            object service;
            return s_services.TryGetValue(typeof(T), out service) ? (T)service : null;
        }

        public static void SetService<T>(T service) where T : class
        {
            if (service == null) s_services.Remove(typeof(T));
            else s_services[typeof(T)] = service;
        }
    }
}

namespace Keysight.Ccl.Api.UI.Scpi
{
    using System;
    using System.Collections.Generic;

    public class ScpiNode
    {
        public Action Handler { get; set; }
        public bool NumericSuffixCustomerVisible { get; set; } = true;
    }

    public class ScpiTree
    {
        private readonly Dictionary<string, ScpiNode> m_nodes = new Dictionary<string, ScpiNode>();

        public ScpiNode FindNode(string path)
        {
            ScpiNode node;
            return m_nodes.TryGetValue(path, out node) ? node : null;
        }

        public ScpiNode AddNode(string path, Action handler)
        {
            return m_nodes[path] = new ScpiNode { Handler = handler };
        }

        public void Execute(string path)
        {
            var node = FindNode(path);
            if (node == null) throw new ArgumentException(path);
            if (node.Handler != null) node.Handler();
        }
    }
}

namespace Agilent.SA.UTRACE
{
    public enum ExportTraces
    {
        Trace1, Trace2, Trace3, Trace4, Trace5, Trace6, Trace7, Trace8, Trace9, Trace10, Trace11, Trace12,
        AllTraces,
    }

    public enum WhichTrace { Trace1, Trace2, Trace3, Trace4, Trace5, Trace6, Trace7, Trace8, Trace9, Trace10, Trace11, Trace12 }
}

namespace Agilent.SA.DisplayElements
{
    public class InstrumentStyle { }
}

namespace Agilent.Sa.SystemBase
{
    using System.Windows.Forms;

    public class ApplicationMainBase
    {
        public static void DoMain<TMain, TForm>(string[] args) where TForm : Form, new()
        {
            Application.EnableVisualStyles();
            Application.Run(new TForm());
        }
    }
}

namespace Agilent.Physics
{
    public class PhysicsLayer { }

    public class PhysicsDatabase { }
}

namespace Agilent.Physics.Base.Services
{
    public interface IMessageService { }
}

namespace Agilent.Physics.Base.Services.Impl
{
    public class MessageService : IMessageService { }
}
