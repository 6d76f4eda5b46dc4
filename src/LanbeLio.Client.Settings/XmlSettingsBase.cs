/*
 * Maps the public properties of a subclass that carry SettingAttribute onto an in-memory table of
 * value slots, filled lazily from XML read from the subclass's stream and written back as XML on
 * request. Initialize builds one SettingsProperty and one SettingsPropertyValue slot per property
 * name, and every later path mutates those same slot objects in place. A slot flagged
 * UsingDefaultValue ignores its Value and reads fall back to a default from the virtual providers;
 * loading fills only such slots, and saving writes only the others. On read, primitive values are
 * parsed straight from the shared XmlReader, while complex values are captured as XML strings and
 * deserialized afterwards, optionally in parallel, before version upgrade hooks are applied. When
 * the instance is flagged as synchronized, RunActionSafely wraps state changes in one lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using Microsoft.Practices.Prism;
using System.ServiceModel;
using Microsoft.Practices.Prism.Events;
using CommonServiceLocator;
using LanbeLio.Client.Settings.Events;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace LanbeLio.Client.Settings
{
    /// <summary>
    /// This is base class for all settings classes.
    /// 
    /// !!!Lazy!!!
    /// In this implementation all settings are loaded lazy.
    /// No loading of the settings to memory is performed in the following cases:
    /// - Access to reflection metadata about properties: name, type, default value, etc.
    /// - Update existing property values.
    /// - Overwrite existing property values.
    /// Any other call that can potentially change the settings causes triggering of load even if actual content of the
    /// settings file was not changed.
    ///   
    /// !!!Synchronized!!!
    /// Default implementation of settings is not thread safe because of performance reasons.
    /// For syncronized version you need to wrap you settings instance via Synchronize static method.
    /// Example:
    ///     FileBasedUserSettings userSettings = new FileBasedUserSettings(settingFilePath);
    ///     //turn to synchronized settings
    ///     UserSettings safeUserSettings = XmlSettingsBase.Synchronized(userSettings);
    ///
    /// !!!Deferred persitence!!!
    /// No settings persistence is done when settings values are changed.
    /// For persisting data you need to call Save() method which do all persistence work for one time in deferred mode.  
    /// </summary>
    [ExtraTypesSerializationAttribute(true)]
    public abstract class XmlSettingsBase
    {
        /// <summary>
        /// Set only by Synchronized and never cleared here; RunActionSafely reads it on every call
        /// to decide whether to take _sync.
        /// </summary>
        protected bool _isSynchronized;
        /// <summary>
        /// Name of the root-element attribute holding the format version, written by
        /// SaveXmlSettings(Stream) and read back in ReadPropertiesCore.
        /// </summary>
        private const string VersionPropertyName = "Version";
        /// <summary>
        /// Taken only when IsSynchronized is true; Monitor locks are reentrant, so nested
        /// RunActionSafely calls on the same thread do not deadlock.
        /// </summary>
        private readonly object _sync = new object();

        /// <summary>
        /// ReadProperties disposes the returned stream. A null result means nothing is persisted:
        /// slots stay on defaults and IsLoaded stays false, so every later EnsureLoaded calls this
        /// again.
        /// </summary>
        protected abstract Stream OpenXmlSettings();

        /// <summary>
        /// Save calls this inside RunActionSafely after EnsureInitialized; the Stream overload
        /// below writes the whole document to a given stream.
        /// </summary>
        protected abstract void SaveXmlSettings();

        /// <summary>
        /// Runs before any instance exists, so IsPrimitiveType can rely on a filled set.
        /// </summary>
        static XmlSettingsBase()
        {
            _primitiveTypes = new HashSet<Type>();
            InitializePrimitiveTypes();
        }

        protected XmlSettingsBase()
        {
        }

        public bool IsSynchronized
        {
            get { return _isSynchronized; }
        }

        /// <summary>
        /// Flags and returns the same instance rather than a wrapper, so the argument and the
        /// result are one object sharing one _sync lock.
        /// </summary>
        public static XmlSettingsBase Synchronized(XmlSettingsBase settingsBase)
        {
            if (settingsBase == null)
                throw new ArgumentNullException("settingsBase");
            settingsBase._isSynchronized = true;
            return settingsBase;
        }

        /// <summary>
        /// Idempotent through _initialized, and called at the start of almost every public path.
        /// The check runs inside RunActionSafely, so concurrent first calls on a synchronized
        /// instance initialize only once.
        /// </summary>
        private void EnsureInitialized()
        {
            var action = new Action(() =>
            {
                if (_initialized)
                    return;
                Initialize();
            });
            RunActionSafely(action);
        }

        /// <summary>
        /// Written as the root Version attribute on save and compared with the file's value on
        /// load. A file with a higher number is rejected; a lower one routes values through the
        /// upgrade hooks. Subclasses override it to bump the format.
        /// </summary>
        public virtual int Version
        {
            get { return 1; }
        }

        private void Initialize()
        {
            // Must come first, because CreateSetting reads CommonSettings.IsReadOnly for every
            // property.
            CommonSettings = ObtainCommonSettings();
            var propInfos = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            // Only public instance properties that SettingsFilter keeps, those carrying
            // SettingAttribute, become settings.
            _settingProperties = SettingsFilter(propInfos).Select(x => CreateSetting(x)).ToArray();
            foreach (var setting in _settingProperties)
            {
                string name = setting.Name;
                // Property names are the XML element names and the dictionary keys, so a name seen
                // twice stops initialization.
                if (_settingPropertiesByNameLookup.ContainsKey(name))
                {
                    throw new InvalidOperationException(
                        String.Format(
                           "There are more than on property with the name '{0}'. Property name dublicating is not supported.",
                            name));
                }
                _settingPropertiesByNameLookup[name] = setting;
                // Each slot starts on defaults with a null Value, so a read before any load
                // returns the provider default.
                _propertyValuesByNameLookup[name] = new SettingsPropertyValue
                {
                    Property = setting,
                    Value = null,
                    UsingDefaultValue = true
                };
            }
            _initialized = true;
        }

        /// <summary>
        /// Class-level options built once by Initialize, then read by CreateSetting, the serializer
        /// factory and the read and write paths.
        /// </summary>
        GlobalSettings CommonSettings { get; set; }

        /// <summary>
        /// Scans the type's attributes (inherit: true); when the same kind appears more than once,
        /// the later one overwrites the earlier. Example: with no SettingsGroupNameAttribute, a
        /// class MyApp.UserSettings uses "MyApp.UserSettings" as its root element name.
        /// </summary>
        private GlobalSettings ObtainCommonSettings()
        {
            var commonSettings = new GlobalSettings();
            var customAttributes = GetType().GetCustomAttributes(true);
            foreach (var customAttribute in customAttributes)
            {
                if (customAttribute is SettingsGroupNameAttribute)
                    commonSettings.RootName = ((SettingsGroupNameAttribute)customAttribute).GroupName;
                else if (customAttribute is ReadOnlyAttribute)
                    commonSettings.IsReadOnly = ((ReadOnlyAttribute)customAttribute).IsReadOnly;
                else if (customAttribute is ConcurrentSerializationAttribute)
                    commonSettings.IsConcurrentSerializationEnabled = ((ConcurrentSerializationAttribute)customAttribute).Enabled;
                else if (customAttribute is ExtraTypesSerializationAttribute)
                    commonSettings.IsExtraTypesUsageEnabled = ((ExtraTypesSerializationAttribute)customAttribute).Enabled;
                else if (customAttribute is XmlSerializerFormatAttribute)
                    commonSettings.UseXmlSerializerFormat = true;
            }
            if (String.IsNullOrEmpty(commonSettings.RootName))
                commonSettings.RootName = GetType().FullName;
            return commonSettings;
        }

        /// <summary>
        /// Per-property metadata shared by all slots. DefaultValue is filled lazily by
        /// GetPropertyDefaultValue, which locks on this object.
        /// </summary>
        private class SettingsProperty
        {
            public PropertyInfo ReflectionProperty { get; set; }
            public object DefaultValue { get; set; }
            public bool IsDefaultValueInitialized { get; set; }
            public bool IsReadOnly { get; set; }

            public string Name
            {
                get
                {
                    // CreateSetting always sets ReflectionProperty, so the empty fallback is not
                    // reached for properties built there.
                    if (ReflectionProperty != null)
                        return ReflectionProperty.Name;
                    return String.Empty;
                }
            }
        }

        private bool _initialized;
        private SettingsProperty[] _settingProperties;
        /// <summary>
        /// True after a completed read, and also after Reset or CopyFrom fill the slots themselves;
        /// ReloadProperties clears it so the next EnsureLoaded reads again.
        /// </summary>
        private bool _propertiesLoaded;

        /// <summary>
        /// Used only by Initialize to detect duplicate names; all value work goes through
        /// _propertyValuesByNameLookup.
        /// </summary>
        private readonly Dictionary<string, SettingsProperty> _settingPropertiesByNameLookup =
            new Dictionary<string, SettingsProperty>();

        /// <summary>
        /// The working store, keyed by property name. Slots are created once and then mutated
        /// rather than replaced, so references held in ComplexPropertySerializationData and in
        /// captured lambdas stay valid.
        /// </summary>
        private readonly Dictionary<string, SettingsPropertyValue> _propertyValuesByNameLookup =
            new Dictionary<string, SettingsPropertyValue>();

        /// <summary>
        /// A property is read-only if the class is read-only or if it carries any
        /// ReadOnlyAttribute. Only the attribute's presence is checked, so ReadOnlyAttribute(false)
        /// still marks it read-only and a property cannot opt out of a class-level setting.
        /// </summary>
        private SettingsProperty CreateSetting(PropertyInfo propertyInfo)
        {
            var customAttributes = propertyInfo.GetCustomAttributes(false);
            var result = new SettingsProperty { ReflectionProperty = propertyInfo, IsReadOnly = CommonSettings.IsReadOnly };
            foreach (var attribute in customAttributes)
            {
                var attr = attribute as Attribute;
                if (attr == null)
                    continue;
                if (attr is ReadOnlyAttribute)
                    result.IsReadOnly = true;
            }
            return result;
        }

        //Creates one PropertyInfo for each representing a legal settings property.
        private static PropertyInfo[] SettingsFilter(PropertyInfo[] allProps)
        {
            // Keeps the order returned by GetProperties; the break stops after the first
            // SettingAttribute, so a property is added at most once.
            ArrayList propertiesToUse = new ArrayList();
            for (int i = 0; i < allProps.Length; i++)
            {
                var customAttributes = allProps[i].GetCustomAttributes(false);
                foreach (var customAttribute in customAttributes)
                {
                    var attr = customAttribute as Attribute;
                    if (attr is SettingAttribute)
                    {
                        propertiesToUse.Add(allProps[i]);
                        break;
                    }
                }
            }

            return (PropertyInfo[])propertiesToUse.ToArray(typeof(PropertyInfo));
        }
        #region Save
        /// <summary>
        /// Runs as one locked action when synchronized. It needs ServiceLocator.Current with an
        /// IEventAggregator to publish SettingsSavedEvent, and the event is published only after
        /// SaveXmlSettings returns without throwing.
        /// </summary>
        public virtual void Save()
        {
            RunActionSafely(() =>
                            {
                                EnsureInitialized();
                                SaveXmlSettings();

                                IEventAggregator aggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

                                SettingsSavedEvent settingsSavedEvent = aggregator.GetEvent<SettingsSavedEvent>();
                                settingsSavedEvent.Publish(null);
                            });
        }

        /// <summary>
        /// Reloads values for all properties.
        /// Previously loaded properties that have changed from their persisted values will not be affected.
        /// Those values will be discarded.           
        /// </summary>
        public void Reload()
        {
            // Listeners handling PropertyChanged that read a value trigger a fresh lazy load from
            // the stream, because ReloadProperties has cleared the loaded flag.
            ReloadProperties();
            NotifyPropertiesChanged();
        }

        protected void ReloadProperties()
        {
            EnsureInitialized();

            var action = new Action(() =>
            {
                // Clearing the flag while putting every slot back on defaults makes the next
                // EnsureLoaded refill all slots from the file.
                _propertiesLoaded = false;
                foreach (var setting in _settingProperties)
                {
                    var value = _propertyValuesByNameLookup[setting.Name];
                    value.Value = null;
                    value.UsingDefaultValue = true;
                }
            });
            RunActionSafely(action);
        }

        /// <summary>
        /// Resets selected properties to their default values.
        /// </summary>
        /// <param name="propsToReset">Collection of properties to be reset.</param>
        /// <param name="propsToSkip">Collection of properties that should not be reset despite containing in propsToReset collection.
        /// Can be used to exclude certain properties.</param>
        protected void Reset(IEnumerable<string> propsToReset, IEnumerable<string> propsToSkip)
        {
            EnsureInitialized();

            // A null propsToReset means reset everything. Example: Reset(null, null) never reads
            // the file; Reset(new[] { "A" }, null) loads first so the other properties keep their
            // persisted values, then puts only A on defaults.
            bool resetAll = propsToReset == null;
            //the properties that are not reset keep their persisted values
            if (!resetAll || propsToSkip != null)
                EnsureLoaded();

            var action = new Action(() =>
            {
                // Marking the store loaded stops a later lazy load from refilling the reset slots
                // from the file, since a load fills exactly the slots that are on defaults.
                _propertiesLoaded = true;
                foreach (var setting in _settingProperties)
                {
                    if (propsToSkip != null &&
                        propsToSkip.Contains(setting.Name))
                    {
                        continue;
                    }
                    if (!resetAll &&
                        !propsToReset.Contains(setting.Name))
                    {
                        continue;
                    }
                    var value = _propertyValuesByNameLookup[setting.Name];

                    value.Value = null;
                    value.UsingDefaultValue = true;
                }
            });
            RunActionSafely(action);

            NotifyPropertiesChanged();
        }

        /// <summary>
        /// Needs the exact same runtime type so both sides share the same property names and slots.
        /// A failure while loading the source is logged, and copying goes on with whatever the
        /// source holds. Values are assigned, so reference-type values end up shared by both
        /// instances. No PropertyChanged is raised; SettingsLoadedEvent is published unless the
        /// flag is false.
        /// </summary>
        public virtual void CopyFrom(XmlSettingsBase sourceSettings, bool notifyAboutLoadedSettings = true)
        {
            if (sourceSettings == null)
                throw new ArgumentNullException("sourceSettings");

            if (GetType() != sourceSettings.GetType())
                throw new InvalidOperationException("Source settings must of the same type.");

            EnsureInitialized();

            try
            {
                sourceSettings.EnsureLoaded();
            }
            catch (Exception ex)
            {
                ServiceLocator.Current.GetInstance<ILogger>().Error(ex);
            }

            var action = new Action(() =>
            {
                foreach (var setting in _settingProperties)
                {
                    var targetProp = _propertyValuesByNameLookup[setting.Name];
                    var sourceProp = sourceSettings._propertyValuesByNameLookup[setting.Name];
                    targetProp.Value = sourceProp.Value;
                    targetProp.UsingDefaultValue = sourceProp.UsingDefaultValue;
                }
                // Marked loaded so the target's own file is not read later, which would otherwise
                // fill the slots the source left on defaults.
                _propertiesLoaded = true;
            }
            );
            RunActionSafely(action);

            if (notifyAboutLoadedSettings)
            {
                IEventAggregator aggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
                SettingsLoadedEvent settingsLoadedEvent = aggregator.GetEvent<SettingsLoadedEvent>();
                settingsLoadedEvent.Publish(null);
            }
        }

        /// <summary>
        /// All state changes funnel through here. Without the synchronized flag the action runs
        /// directly with no locking at all.
        /// </summary>
        private void RunActionSafely(Action actionToRun)
        {
            if (IsSynchronized)
            {
                lock (_sync)
                {
                    actionToRun();
                }
            }
            else
            {
                actionToRun();
            }
        }

        /// <summary>
        /// Raises notify events for all properties.
        /// This methods is useful in situation when we want to update all properties at once without 
        /// raising property changed event all the time.
        ///
        ///Cautious:  
        ///You should not used this method while settings are not loaded. 
        ///Otherwise this will cause settings load to memory.
        /// </summary>
        private void NotifyPropertiesChanged()
        {
            // Raised outside any lock, one event per setting in _settingProperties order.
            foreach (var setting in _settingProperties)
            {
                OnPropertyChanged(new PropertyChangedEventArgs(setting.Name));
            }
        }

        /// <summary>
        /// Resets value of specified property to default.
        /// </summary>
        /// <param name="propertyName">Name of property to reset.</param>
        public void ResetProperty(string propertyName)
        {
            if (String.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentException("Property name cannot be empty", "propertyName");
            }

            // The read-only flag is not checked here, and nothing is loaded first. If the store is
            // not loaded yet, a later lazy load fills this slot from the file again, because
            // loading fills exactly the slots that are on defaults.
            EnsureInitialized();
            SettingsPropertyValue value;
            if (!_propertyValuesByNameLookup.TryGetValue(propertyName, out value))
            {
                throw new SettingsPropertyNotFoundException(
                    string.Format("Property with the name '{0}' was not found", propertyName));
            }
            RunActionSafely(() =>
            {
                value.Value = null;
                value.UsingDefaultValue = true;
            });
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        #region IndexerProperty
        /// <summary>
        /// The getter forces a full load; the setter does not. A value set before loading is kept,
        /// because ReadPropertiesCore skips slots that are no longer on defaults.
        /// </summary>
        public virtual object this[string propertyName]
        {
            get { return GetPropertyValueByName(propertyName); }
            set { SetPropertyValueByName(propertyName, value); }
        }
        private object GetPropertyValueByName(string propertyName)
        {
            if (String.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentException("Property name cannot be empty", "propertyName");
            }

            EnsureInitialized();

            // The first indexed read pulls the whole file into memory, not just this property.
            EnsureLoaded();

            SettingsPropertyValue value;
            if (_propertyValuesByNameLookup.TryGetValue(propertyName, out value))
            {
                if (!value.UsingDefaultValue)
                    return value.Value;
                // A slot on defaults never returns its stored Value; the default comes from
                // GetPropertyDefaultValue.
                return GetPropertyDefaultValue(value.Property);
            }
            throw new SettingsPropertyNotFoundException(
                string.Format("Property with the name '{0}' was not found", propertyName));
        }

        private void SetPropertyValueByName(string propertyName, object value)
        {
            if (String.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentException("Property name cannot be empty", "propertyName");
            }

            // PropertyChanging fires before the name is checked for existence or read-only status,
            // so a handler can see a name that then throws. A handler setting Cancel makes the
            // setter return silently with no PropertyChanged.
            var e = new PropertyChangingEventArgs(propertyName);
            OnPropertyChanging(e);
            if (e.Cancel)
            {
                return;
            }

            EnsureInitialized();

            SettingsPropertyValue settingsPropertyValue;
            if (!_propertyValuesByNameLookup.TryGetValue(propertyName, out settingsPropertyValue))
            {
                throw new SettingsPropertyNotFoundException(
                    string.Format("Property with the name '{0}' was not found", propertyName));
            }

            if (settingsPropertyValue.Property.IsReadOnly)
            {
                throw new SettingsPropertyIsReadOnlyException(
                    string.Format("The property '{0}' is readonly and cannot be modified", propertyName));
            }

            // The value is stored as given, with no type check against the property's declared
            // type, and the slot is marked as holding an explicit value.
            RunActionSafely(() =>
            {
                settingsPropertyValue.Value = value;
                settingsPropertyValue.UsingDefaultValue = false;
            });
            // Raised even when the new value equals the old one.
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        #region PropertyEvents
        public event EventHandler<PropertyChangingEventArgs> PropertyChanging;

        protected virtual void OnPropertyChanging(PropertyChangingEventArgs e)
        {
            var handler = PropertyChanging;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Handed to ExtendedXmlTextReader for each complex value read from a file; the default is
        /// NoUpdate.
        /// </summary>
        protected virtual XmlSettingsReaderUpdateMode GetOutputUpdateMode(int previousVersion)
        {
            return XmlSettingsReaderUpdateMode.NoUpdate;
        }

        /// <summary>
        /// Serializer cache keyed by property type plus property name, shared by the parallel read
        /// and write passes and guarded by locking the dictionary itself.
        /// </summary>
        private readonly Dictionary<SerializerKey, object> _serializers =
            new Dictionary<SerializerKey, object>();


        /// <summary>
        /// Applied only to complex values whose file version is lower than Version, on their outer
        /// XML before deserialization; primitives go only through
        /// UpgradePropertyValueFromPreviousVersion. With concurrent serialization it can run on
        /// several threads at once.
        /// </summary>
        protected virtual string UpdateFromPreviousVersion(int prevVersion, string xmlProp)
        {
            return xmlProp;
        }

        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
        #region Loading
        /// <summary>
        /// Indicates whether properties are already loaded or not.
        /// This is required because of lazy property loading mechanism.
        /// </summary>
        public bool IsLoaded
        {
            // Also true after Reset or CopyFrom have filled the slots without reading the file.
            get { return _propertiesLoaded; }
        }

        /// <summary>
        /// Ensures that properties a loaded.
        /// </summary>
        public void EnsureLoaded()
        {
            // A public entry point, so it initializes first; the check and the read run as one
            // locked action when synchronized.
            EnsureInitialized();
            var action = new Action(() =>
            {
                if (!_propertiesLoaded)
                {
                    ReadProperties();
                }
            });
            RunActionSafely(action);
        }

        private void ReadProperties()
        {
            using (var stream = OpenXmlSettings())
            {
                // Returns before the loaded flag is set, so no persisted data means every later
                // EnsureLoaded retries.
                if (stream == null)
                    return;
                using (XmlReader xmlReader = XmlReader.Create(stream))
                {
                    ReadPropertiesCore(xmlReader);
                    //"Lazy" load of the settings to memory means that in null in ServiceLocator.Current 
                    //during the load process; thus, avoiding circular dependence.
                    if (ServiceLocator.Current != null)
                    {
                        IEventAggregator aggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

                        SettingsLoadedEvent settingsLoadedEvent = aggregator.GetEvent<SettingsLoadedEvent>();
                        settingsLoadedEvent.Publish(null);
                    }
                    // Set only after a complete read; if ReadPropertiesCore throws, the flag stays
                    // false even though some slots may already be filled.
                    _propertiesLoaded = true;
                }
            }
        }

        /// <summary>
        /// Lookup and insert are separate locked steps, and the serializer is built outside the
        /// dictionary lock. Callers for the same key with different data objects may each build
        /// one, and the later store replaces the earlier.
        /// </summary>
        private object GetXmlSerializer(ComplexPropertySerializationData serializationData)
        {
            lock (serializationData)
            {
                object serializer;
                SerializerKey key = new SerializerKey(serializationData);
                lock (_serializers)
                {
                    if (_serializers.TryGetValue(key, out serializer))
                        return serializer;
                }
                serializer = CreateXmlSerializer(serializationData);
                lock (_serializers)
                {
                    _serializers[key] = serializer;
                }
                return serializer;
            }
        }

        /// <summary>
        /// With XmlSerializerFormatAttribute on the class, XmlSerializer is used; otherwise
        /// DataContractSerializer. Extra types are passed only when extra-types usage is on. The
        /// cache key leaves out extra types, which come per property name from
        /// GetPropertySerializationExtraTypes.
        /// </summary>
        object CreateXmlSerializer(ComplexPropertySerializationData serializationData)
        {
            object res;
            if (!CommonSettings.UseXmlSerializerFormat)
            {
                if (CommonSettings.IsExtraTypesUsageEnabled)
                    res = new DataContractSerializer(serializationData.Type, serializationData.ExtraTypes);
                else
                    res = new DataContractSerializer(serializationData.Type);
            }
            else
            {
                if (CommonSettings.IsExtraTypesUsageEnabled)
                    res = new XmlSerializer(serializationData.Type, serializationData.ExtraTypes);
                else
                    res = new XmlSerializer(serializationData.Type);
            }
            return res;
        }

        private void SerializeComplexPropertyValue(XmlWriter writer, ComplexPropertySerializationData serializationData)
        {
            var xmlSerializer = GetXmlSerializer(serializationData);
            // The runtime type of the cached object chooses the matching write call.
            if (xmlSerializer is XmlSerializer)
                ((XmlSerializer)xmlSerializer).Serialize(writer, serializationData.Value);
            else
                ((DataContractSerializer)xmlSerializer).WriteObject(writer, serializationData.Value);
        }

        private void DeserializeComplexPropertyValue(XmlReader reader, ComplexPropertySerializationData serializationData)
        {
            object value;
            var xmlSerializer = GetXmlSerializer(serializationData);
            if (xmlSerializer is XmlSerializer)
                value = ((XmlSerializer)xmlSerializer).Deserialize(reader);
            else
                value = ((DataContractSerializer)xmlSerializer).ReadObject(reader);

            serializationData.Value = value;
        }

        /// <summary>
        /// The version defaults to the current Version when the attribute is missing or not an
        /// integer. Example: class Version 3 with file Version="1" takes the upgrade path; with
        /// Version="4" it throws.
        /// </summary>
        private void ReadPropertiesCore(XmlReader xmlReader)
        {
            int version = Version;
            //read root node
            try
            {
                // ReadToFollowing finds the first element with the root name anywhere in the
                // document; none found means the file is treated as empty or corrupted.
                if (!xmlReader.ReadToFollowing(CommonSettings.RootName))
                    throw new InvalidDataException("Xml file is empty or corrupted.");
                if (xmlReader.MoveToAttribute(VersionPropertyName))
                    if (!Int32.TryParse(xmlReader.Value, out version))
                        version = Version;
            }
            catch (XmlException)
            {
                throw;
            }
            if (version > Version)
                throw new InvalidOperationException("Settings downgrade is not supported.");

            List<ComplexPropertySerializationData> complexPropertyDeserializationData =
                new List<ComplexPropertySerializationData>();

            // Each pass of the loop handles one property wrapper element. Skip moves past a whole
            // subtree, and after a handled property ReadEndElement leaves the reader after its
            // wrapper, so the next element found is the next sibling.
            while (xmlReader.ReadState == ReadState.Interactive)
            {
                if (!MoveToNextElement(xmlReader))
                    break;

                string propName = xmlReader.Name;
                //The new behavior deviates from the one in XmlSettingBase which shoots the return below
                //when xmlReader.Name is empty. But that seems weird since the following statements would then
                //never be reached. Hence the new behavior.
                if (string.IsNullOrEmpty(propName))
                {
                    xmlReader.Skip();
                    continue;
                }

                SettingsPropertyValue propertyValue;
                // Elements with no matching property, such as settings removed from the class, are
                // skipped without error.
                if (!_propertyValuesByNameLookup.TryGetValue(propName, out propertyValue))
                {
                    xmlReader.Skip();
                    continue;
                }

                //We skip newer values if PropertyUpgradeMode = UseDefaultValue.
                if (Version > version && GetPropertyUpgradeMode(version, propName) == PropertyUpgradeMode.UseDefaultValue)
                {
                    xmlReader.Skip();
                    continue;
                }

                //It may happen that some of properties were already loaded. E.g user is updating default settings.
                //In this case we don't try to load property from the settings file.
                if (!propertyValue.UsingDefaultValue)
                {
                    // Slots set in memory before the load keep that value; the file's content for
                    // them is discarded.
                    xmlReader.Skip();
                    continue;
                }

                // Steps from the property wrapper into its first child element, the value element,
                // which the primitive reader or ReadOuterXml then consumes.
                MoveToNextElement(xmlReader);

                Type propType = propertyValue.Property.ReflectionProperty.PropertyType;
                // Only during an upgrade can a subclass give the type the older file used for this
                // property; null keeps the current type.
                if (Version > version)
                {
                    //version upgrade. Type could have been changed in newer versions. So trying to get its previous type.
                    Type prevVersionPropType = GetPreviousVersionPropertyType(version, propName);
                    if (prevVersionPropType != null)
                        propType = prevVersionPropType;
                }

                object deserialized = null;
                // Primitives must be parsed now because they share this reader. Complex values are
                // copied out as strings by ReadOuterXml, which leaves the reader after the value
                // element, so ReadEndElement then closes the wrapper.
                if (IsPrimitiveType(propType))
                {
                    deserialized = DeserializePrimitive(xmlReader, propType);
                    PostProcessPropertyValueAfterDeserialization(propertyValue, deserialized, version);
                    //property serialization/deserialization cannot be performed in parallel because it uses the same XmlReader.
                }
                else
                {
                    string outerXml = xmlReader.ReadOuterXml();
                    Type[] extraTypes = null;
                    if (CommonSettings.IsExtraTypesUsageEnabled)
                        extraTypes = GetPropertySerializationExtraTypes(propertyValue.Property);
                    complexPropertyDeserializationData.Add(new ComplexPropertySerializationData
                    {
                        PropertyValue = propertyValue,
                        XmlString = outerXml,
                        Type = propType,
                        ExtraTypes = extraTypes
                    });
                }
                xmlReader.ReadEndElement();
            }

            // Each complex item gets its own StringReader and reader and writes only its own data
            // object's Value, which lets items run in parallel; the only shared state touched is
            // the serializer cache.
            var parallelAction = new Action<ComplexPropertySerializationData>(complexPropertyData =>
            {
                var xmlString = complexPropertyData.XmlString;
                if (version < Version)
                    xmlString = UpdateFromPreviousVersion(version, xmlString);
                using (StringReader stringReader = new StringReader(xmlString))
                {
                    using (ExtendedXmlTextReader outReader = new ExtendedXmlTextReader(
                           GetOutputUpdateMode(version),
                           stringReader))
                    {
                        DeserializeComplexPropertyValue(outReader, complexPropertyData);
                    }
                }
            });

            if (CommonSettings.IsConcurrentSerializationEnabled)
            {
                Parallel.ForEach(complexPropertyDeserializationData, parallelAction);
            }
            else
            {
                foreach (var property in complexPropertyDeserializationData)
                {
                    parallelAction(property);
                }
            }

            // Slot updates and upgrade hooks for complex values run on the calling thread after
            // every deserialization is done, so UpgradePropertyValueFromPreviousVersion never runs
            // in parallel.
            foreach (ComplexPropertySerializationData property in complexPropertyDeserializationData)
            {
                var propertyValue = property.PropertyValue;

                PostProcessPropertyValueAfterDeserialization(propertyValue, property.Value, version);
            }
        }

        /// <summary>
        /// The slot leaves defaults even when the value is null, so a nil element read from the
        /// file wins over the provider default.
        /// </summary>
        private void PostProcessPropertyValueAfterDeserialization(SettingsPropertyValue propertyValue, object deserializedValue, int version)
        {
            if (Version > version)
                //version upgrade.
                deserializedValue = UpgradePropertyValueFromPreviousVersion(deserializedValue, version,
                                                                            propertyValue.Property.Name);
            propertyValue.Value = deserializedValue;
            propertyValue.UsingDefaultValue = false;
        }

        /// <summary>
        /// Always reads at least one node, then skips every non-element node, end tags included, so
        /// it can step into children or past a parent's end. It returns false only when the reader
        /// is no longer interactive, for example at end of file.
        /// </summary>
        private bool MoveToNextElement(XmlReader xmlReader)
        {
            xmlReader.Read();
            while (xmlReader.ReadState == ReadState.Interactive && xmlReader.NodeType != XmlNodeType.Element)
                xmlReader.Read();
            return xmlReader.ReadState == ReadState.Interactive;
        }

        /// <summary>
        /// Upgrade hooks, used only when the file version is lower than Version; the defaults keep
        /// the current type and value and choose Upgrade.
        /// </summary>
        protected virtual Type GetPreviousVersionPropertyType(int previousVersion, string propertyName)
        {
            return null;
        }

        protected virtual PropertyUpgradeMode GetPropertyUpgradeMode(int previousVersion, string propertyName)
        {
            return PropertyUpgradeMode.Upgrade;
        }

        protected virtual object UpgradePropertyValueFromPreviousVersion(object value, int previousVersion, string propertyName)
        {
            return value;
        }
        #endregion
        #region Saving
        /// <summary>
        /// The caller owns the stream: XmlWriterSettings.CloseOutput defaults to false, so
        /// disposing the writer flushes but leaves the stream open.
        /// </summary>
        protected void SaveXmlSettings(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement(CommonSettings.RootName);
                writer.WriteAttributeString(VersionPropertyName, Convert.ToString(Version));
                SaveProperties(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes only slots holding an explicit value and loads nothing first, so values that
        /// exist only in the file and were never loaded are not in the output. Complex values are
        /// serialized to strings in a first pass, then a second pass writes all wrappers in
        /// dictionary order.
        /// </summary>
        private void SaveProperties(XmlWriter xmlWriter)
        {
            Dictionary<string, ComplexPropertySerializationData> complexPropertyValuesDataLookup =
                new Dictionary<string, ComplexPropertySerializationData>();
            //Filter complex properties. For primitive types use primitive serialization.
            foreach (var sourcePropertyValuePair in _propertyValuesByNameLookup)
            {
                SettingsPropertyValue propertyValue = sourcePropertyValuePair.Value;
                if (!propertyValue.UsingDefaultValue)
                {
                    Type propType = propertyValue.Property.ReflectionProperty.PropertyType;
                    if (IsPrimitiveType(propType))
                        continue;
                    Type[] extraTypes = null;
                    if (CommonSettings.IsExtraTypesUsageEnabled)
                        extraTypes = GetPropertySerializationExtraTypes(propertyValue.Property);
                    complexPropertyValuesDataLookup.Add(propertyValue.Property.Name,
                                                        new ComplexPropertySerializationData
                                                        {
                                                            ExtraTypes = extraTypes,
                                                            Value = propertyValue.Value,
                                                            Type = propType,
                                                            PropertyValue = propertyValue
                                                        });
                }
            }

            // Each item writes only its own data object's XmlString, so the items can be
            // serialized in parallel without sharing a writer.
            var parallelAction = new Action<ComplexPropertySerializationData>(complexPropertyData =>
            {
                using (StringWriter textWriter = new StringWriter())
                {
                    using (XmlTextWriter xmlWriter = new XmlTextWriter(textWriter))
                    {
                        SerializeComplexPropertyValue(xmlWriter, complexPropertyData);
                    }
                    complexPropertyData.XmlString = textWriter.ToString();
                }
            });

            if (CommonSettings.IsConcurrentSerializationEnabled)
            {
                var parallelResult = Parallel.ForEach(complexPropertyValuesDataLookup.Values, parallelAction);
                while (!parallelResult.IsCompleted)
                {
                    Thread.Sleep(50);
                }
            }
            else
            {
                foreach (var property in complexPropertyValuesDataLookup.Values)
                {
                    parallelAction(property);
                }
            }

            //store complex values that differ from default in-memory serialized to xml string
            foreach (var sourcePropertyValuePair in _propertyValuesByNameLookup)
            {
                SettingsPropertyValue propertyValue = sourcePropertyValuePair.Value;
                if (!propertyValue.UsingDefaultValue)
                {
                    // The property name becomes the wrapper element that ReadPropertiesCore
                    // matches against slot names.
                    xmlWriter.WriteStartElement(sourcePropertyValuePair.Key);

                    ComplexPropertySerializationData complexPropertyData;
                    if (complexPropertyValuesDataLookup.TryGetValue(propertyValue.Property.Name, out complexPropertyData))
                    {
                        using (StringReader textReader = new StringReader(complexPropertyData.XmlString))
                        {
                            using (XmlTextReader xmlReader = new XmlTextReader(textReader))
                            {
                                // Positions the fragment reader on its first element so that any
                                // leading nodes are not copied into the settings document.
                                MoveToNextElement(xmlReader);
                                xmlWriter.WriteNode(xmlReader, false);
                            }
                        }
                    }
                    else
                    {
                        // Primitive values are written directly inside the wrapper by
                        // SerializePrimitive.
                        SerializePrimitive(xmlWriter, propertyValue.Value);
                    }
                    xmlWriter.WriteEndElement();
                }
            }
        }
        #endregion
        #region Values
        /// <summary>
        /// Results are cached per property under a lock on its metadata. Example: a string property
        /// with no provider default caches null; an int property with no provider default returns a
        /// fresh Activator 0 on each call and is not cached. A provider default is cached on first
        /// use, so later provider changes are not seen.
        /// </summary>
        private object GetPropertyDefaultValue(SettingsProperty property)
        {
            lock (property)
            {
                if (property.IsDefaultValueInitialized)
                    return property.DefaultValue;

                object value = null;
                if (!GetPropertyDefaultValue(property.Name, out value))
                {
                    if (property.ReflectionProperty.PropertyType.IsValueType)
                        return Activator.CreateInstance(property.ReflectionProperty.PropertyType);
                }
                property.DefaultValue = value;
                property.IsDefaultValueInitialized = true;
            }
            return property.DefaultValue;
        }

        private Type[] GetPropertySerializationExtraTypes(SettingsProperty property)
        {
            // A null from an override becomes an empty array, so the serializer constructors never
            // get null extra types.
            var result = GetPropertySerializationExtraTypes(property.Name);
            if (result == null)
                return new Type[0];
            return result;
        }
        #endregion
        #region ValueProviders
        /// <summary>
        /// Override hooks: return true with a value to give a property a default, and return the
        /// types a serializer should know for a property's derived values.
        /// </summary>
        protected virtual bool GetPropertyDefaultValue(string propertyName, out object value)
        {
            value = null;
            return false;
        }

        protected virtual Type[] GetPropertySerializationExtraTypes(string propertyName)
        {
            return new Type[0];
        }

        #endregion
        #region BasicIO
        /// <summary>
        /// When UsingDefaultValue is true the Value is ignored: reads use the default, loading may
        /// fill the slot, and saving skips it.
        /// </summary>
        private class SettingsPropertyValue
        {
            public SettingsProperty Property { get; set; }
            public object Value { get; set; }
            public bool UsingDefaultValue { get; set; }
        }

        private class GlobalSettings
        {
            public string RootName { get; set; }
            public bool IsReadOnly { get; set; }
            public bool IsConcurrentSerializationEnabled { get; set; }
            public bool IsExtraTypesUsageEnabled { get; set; }
            public bool UseXmlSerializerFormat { get; set; }
        }

        /// <summary>
        /// Carries data in both directions: on load XmlString goes in and Value comes out; on save
        /// Value goes in and XmlString comes out.
        /// </summary>
        private class ComplexPropertySerializationData
        {
            public SettingsPropertyValue PropertyValue { set; get; }
            public string XmlString { set; get; }
            public Type Type { set; get; }
            public Type[] ExtraTypes { set; get; }
            public object Value { get; set; }
        }


        /// <summary>
        /// Membership is by exact type, so enums, nullable forms of these types and any type not
        /// listed take the serializer path instead of the primitive one.
        /// </summary>
        private static readonly HashSet<Type> _primitiveTypes;

        private static void InitializePrimitiveTypes()
        {
            _primitiveTypes.Add(typeof(String));
            _primitiveTypes.Add(typeof(Int32));
            _primitiveTypes.Add(typeof(Boolean));
            _primitiveTypes.Add(typeof(Int16));
            _primitiveTypes.Add(typeof(Int64));
            _primitiveTypes.Add(typeof(Single));
            _primitiveTypes.Add(typeof(Double));
            _primitiveTypes.Add(typeof(Decimal));
            _primitiveTypes.Add(typeof(DateTime));

            _primitiveTypes.Add(typeof(XmlQualifiedName));
            _primitiveTypes.Add(typeof(Byte));
            _primitiveTypes.Add(typeof(SByte));
            _primitiveTypes.Add(typeof(UInt16));
            _primitiveTypes.Add(typeof(UInt64));
            _primitiveTypes.Add(typeof(Byte[]));
            _primitiveTypes.Add(typeof(Char));
            _primitiveTypes.Add(typeof(Guid));
        }

        private static bool IsPrimitiveType(Type type)
        {
            return _primitiveTypes.Contains(type);
        }

        private object DeserializePrimitive(XmlReader xmlReader, Type primitiveType)
        {
            var primitiveReader = new XmlSerializationPrimitiveReader(xmlReader);
            // A value element with xsi:nil="true", as SerializePrimitive writes for null, is
            // skipped and read as null.
            if (xmlReader.GetAttribute("nil", XmlSchema.InstanceNamespace) == "true")
            {
                xmlReader.Skip();
                return null;
            }

            switch (Type.GetTypeCode(primitiveType))
            {
                case TypeCode.Boolean:
                    return primitiveReader.Read_boolean();
                case TypeCode.Char:
                    return primitiveReader.Read_char();
                case TypeCode.SByte:
                    return primitiveReader.Read_byte();
                case TypeCode.Byte:
                    return primitiveReader.Read_unsignedByte();
                case TypeCode.Int16:
                    return primitiveReader.Read_short();
                case TypeCode.UInt16:
                    return primitiveReader.Read_unsignedShort();
                case TypeCode.Int32:
                    return primitiveReader.Read_int();
                case TypeCode.UInt32:
                    return primitiveReader.Read_unsignedInt();
                case TypeCode.Int64:
                    return primitiveReader.Read_long();
                case TypeCode.UInt64:
                    return primitiveReader.Read_unsignedLong();
                case TypeCode.Single:
                    return primitiveReader.Read_float();
                case TypeCode.Double:
                    return primitiveReader.Read_double();
                case TypeCode.Decimal:
                    return primitiveReader.Read_decimal();
                case TypeCode.DateTime:
                    return primitiveReader.Read_dateTime();
                case TypeCode.String:
                    return primitiveReader.Read_string();
                default:
                    if (primitiveType == typeof(XmlQualifiedName))
                        return primitiveReader.Read_QName();
                    if (primitiveType == typeof(Byte[]))
                        return primitiveReader.Read_base64Binary();
                    if (primitiveType == typeof(Guid))
                        return primitiveReader.Read_guid();
                    break;
            }

            throw new InvalidOperationException(string.Format("Unexpected type {0}.", primitiveType.FullName));
        }

        /// <summary>
        /// Serializes a primitive value to XML.
        /// Serialized format is like this: 
        /// <Property_name>property_value</Property_name>
        /// A null value is written as a nil element, as XmlSerializer writes it.
        /// </summary>
        /// <param name="xmlWriter">XML writer with it's cursor in a correct position to perform the writing.</param>
        /// <param name="primitive">Value to be written.</param>
        private void SerializePrimitive(XmlWriter xmlWriter, object primitive)
        {
            var primitiveWriter = new XmlSerializationPrimitiveWriter(xmlWriter);
            if (primitive == null)
            {
                xmlWriter.WriteStartElement("anyType");
                xmlWriter.WriteAttributeString("xsi", "nil", XmlSchema.InstanceNamespace, "true");
                xmlWriter.WriteEndElement();
                return;
            }

            // Dispatch uses the value's runtime type, not the property's declared type; values set
            // through the indexer are not type-checked, so they are written as whatever type they
            // hold.
            Type primitiveType = primitive.GetType();
            switch (Type.GetTypeCode(primitiveType))
            {
                case TypeCode.Boolean:
                    primitiveWriter.Write_boolean(primitive);
                    break;
                case TypeCode.Char:
                    primitiveWriter.Write_char(primitive);
                    break;
                case TypeCode.SByte:
                    primitiveWriter.Write_byte(primitive);
                    break;
                case TypeCode.Byte:
                    primitiveWriter.Write_unsignedByte(primitive);
                    break;
                case TypeCode.Int16:
                    primitiveWriter.Write_short(primitive);
                    break;
                case TypeCode.UInt16:
                    primitiveWriter.Write_unsignedShort(primitive);
                    break;
                case TypeCode.Int32:
                    primitiveWriter.Write_int(primitive);
                    break;
                case TypeCode.UInt32:
                    primitiveWriter.Write_unsignedInt(primitive);
                    break;
                case TypeCode.Int64:
                    primitiveWriter.Write_long(primitive);
                    break;
                case TypeCode.UInt64:
                    primitiveWriter.Write_unsignedLong(primitive);
                    break;
                case TypeCode.Single:
                    primitiveWriter.Write_float(primitive);
                    break;
                case TypeCode.Double:
                    primitiveWriter.Write_double(primitive);
                    break;
                case TypeCode.Decimal:
                    primitiveWriter.Write_decimal(primitive);
                    break;
                case TypeCode.DateTime:
                    primitiveWriter.Write_dateTime(primitive);
                    break;
                case TypeCode.String:
                    primitiveWriter.Write_string(primitive);
                    break;
                default:
                    if (primitiveType == typeof(XmlQualifiedName))
                        primitiveWriter.Write_QName(primitive);
                    else if (primitiveType == typeof(Byte[]))
                        primitiveWriter.Write_base64Binary(primitive);
                    else if (primitiveType == typeof(Guid))
                        primitiveWriter.Write_guid(primitive);
                    else
                        throw new InvalidOperationException(string.Format("Unexpected type {0}.", primitiveType.FullName));
                    break;
            }
        }

        #endregion
        #region Serilization
        /// <summary>
        /// Cache key equality compares the property type and name, so two properties of the same
        /// type still get separate cached serializers.
        /// </summary>
        class SerializerKey
        {
            protected bool Equals(SerializerKey other)
            {
                return PropertyType.Equals(other.PropertyType) && String.Equals(PropertyName, other.PropertyName);
            }

            public override bool Equals(object obj)
            {
                if (obj == null) return false;
                if (ReferenceEquals(this, obj)) return true;
                if (obj.GetType() != GetType()) return false;
                return Equals((SerializerKey)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Combines both hashes with the usual 397 multiplier inside unchecked, so
                    // overflow wraps instead of throwing.
                    return ((PropertyType != null ? PropertyType.GetHashCode() : 0) * 397) ^ (PropertyName != null ? PropertyName.GetHashCode() : 0);
                }
            }

            /// <summary>
            /// Static object.Equals handles nulls and identity first, then calls the overridden
            /// Equals.
            /// </summary>
            public static bool operator ==(SerializerKey left, SerializerKey right)
            {
                return Equals(left, right);
            }

            public static bool operator !=(SerializerKey left, SerializerKey right)
            {
                return !Equals(left, right);
            }


            public SerializerKey(ComplexPropertySerializationData serializationData)
            {
                PropertyType = serializationData.Type;
                PropertyName = serializationData.PropertyValue.Property.Name;
            }
            public Type PropertyType { get; set; }
            public string PropertyName { get; set; }
        }
        #endregion 
    }
}
