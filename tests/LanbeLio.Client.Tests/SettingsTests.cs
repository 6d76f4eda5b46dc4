/*
 * Tests SynchronizedXmlFileSettings through SampleSettings. Its [Setting] properties cover
 * primitives, DateTime, Guid, byte[], a list and a plain class. Each test gets its own temp folder
 * and a Unity container that holds the event aggregator and logger. The constructor installs that
 * container as the global ServiceLocator, and the event tests only pass if the settings publish on
 * that aggregator. Several instances may open the same file, and the tests rely on this to check
 * what was persisted and external-change notification. Every opened instance is disposed before
 * the folder is deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Threading;
using CommonServiceLocator;
using FENDALIO.Logging;
using LanbeLio.Client.Settings;
using LanbeLio.Client.Settings.Events;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.UnityExtensions;
using Unity;
using Xunit;

namespace LanbeLio.Client.Tests
{
    /// <summary>
    /// Every property reads and writes through the base indexer keyed by its own name.
    /// </summary>
    public class SampleSettings : SynchronizedXmlFileSettings
    {
        public SampleSettings(string settingsFilePath)
            : base(settingsFilePath)
        {
        }

        [Setting]
        public int Count
        {
            // The tests show that a never-set or reset Count reads as 0 and Id as Guid.Empty, so
            // the indexer yields the type's default for value types rather than a null that this
            // unboxing cast would fail on.
            get { return (int)this["Count"]; }
            set { this["Count"] = value; }
        }

        [Setting]
        public string Name
        {
            get { return (string)this["Name"]; }
            set { this["Name"] = value; }
        }

        [Setting]
        public DateTime When
        {
            get { return (DateTime)this["When"]; }
            set { this["When"] = value; }
        }

        [Setting]
        public Guid Id
        {
            get { return (Guid)this["Id"]; }
            set { this["Id"] = value; }
        }

        [Setting]
        public double Ratio
        {
            get { return (double)this["Ratio"]; }
            set { this["Ratio"] = value; }
        }

        [Setting]
        public byte[] Data
        {
            get { return (byte[])this["Data"]; }
            set { this["Data"] = value; }
        }

        [Setting]
        public List<string> Recent
        {
            get { return (List<string>)this["Recent"]; }
            set { this["Recent"] = value; }
        }

        [Setting]
        public WindowPlacement Placement
        {
            get { return (WindowPlacement)this["Placement"]; }
            set { this["Placement"] = value; }
        }

        /// <summary>
        /// ReadOnly(true) makes the setter throw SettingsPropertyIsReadOnlyException, and the value
        /// stays as it was.
        /// </summary>
        [Setting, ReadOnly(true)]
        public string Fixed
        {
            get { return (string)this["Fixed"]; }
            set { this["Fixed"] = value; }
        }

        public void ResetAllBut(params string[] propsToSkip)
        {
            // Passes null as the base Reset's first argument; the reset test shows the named
            // properties keep their values.
            Reset(null, propsToSkip);
        }

        /// <summary>
        /// Only Name has a custom default ("unnamed"). Returning false for every other property
        /// leaves them at the defaults the base gives, as the tests show for Count, Id and Recent.
        /// </summary>
        protected override bool GetPropertyDefaultValue(string propertyName, out object value)
        {
            value = propertyName == "Name" ? "unnamed" : null;
            return value != null;
        }
    }

    /// <summary>
    /// A plain class with settable properties, used to check that a complex value round-trips,
    /// including a negative Top.
    /// </summary>
    public class WindowPlacement
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public string State { get; set; }
    }

    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "SettingsTests-" + Guid.NewGuid().ToString("N"));
        private readonly IEventAggregator _aggregator = new EventAggregator();
        private readonly List<IDisposable> _settings = new List<IDisposable>();

        /// <summary>
        /// Runs before each test, so each test starts with a fresh aggregator and no subscribers
        /// left over from earlier tests.
        /// </summary>
        public SettingsTests()
        {
            var container = new UnityContainer();
            container.RegisterInstance<IEventAggregator>(_aggregator);
            container.RegisterInstance<ILogger>(Logger.Default);
            ServiceLocator.SetLocatorProvider(() => new UnityServiceLocatorAdapter(container));
        }

        public void Dispose()
        {
            // Every opened instance is disposed before its folder is deleted.
            _settings.ForEach(s => s.Dispose());
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Each call creates a separate instance on the same path unless told otherwise, so a
        /// second Open reads what the first one saved.
        /// </summary>
        private SampleSettings Open(string fileName = "sample.xml")
        {
            var settings = new SampleSettings(Path.Combine(_folder, fileName));
            _settings.Add(settings);
            return settings;
        }

        [Fact]
        public void PrimitiveAndComplexValuesAreSavedAndReadBack()
        {
            // A leap day with DateTimeKind.Utc checks both the date and that the kind survives the
            // file.
            var when = new DateTime(2024, 2, 29, 13, 45, 10, DateTimeKind.Utc);
            var id = Guid.NewGuid();
            var settings = Open();
            settings.Count = 42;
            // The angle brackets and ampersand must survive the XML file unchanged.
            settings.Name = "Quarterly <report> & more";
            settings.When = when;
            settings.Id = id;
            // 0.1 has no exact binary form, so exact equality after reading requires the double to
            // be written without loss.
            settings.Ratio = 0.1;
            // 0 and 255 cover both ends of the byte range.
            settings.Data = new byte[] { 0, 1, 255 };
            // The order "b", "a" must be kept, not sorted.
            settings.Recent = new List<string> { "b", "a" };
            settings.Placement = new WindowPlacement { Left = 10, Top = -5, State = "Maximized" };
            settings.Save();

            var reread = Open();
            Assert.Equal(42, reread.Count);
            Assert.Equal("Quarterly <report> & more", reread.Name);
            Assert.Equal(when, reread.When);
            Assert.Equal(DateTimeKind.Utc, reread.When.Kind);
            Assert.Equal(id, reread.Id);
            Assert.Equal(0.1, reread.Ratio);
            Assert.Equal(new byte[] { 0, 1, 255 }, reread.Data);
            Assert.Equal(new[] { "b", "a" }, reread.Recent);
            Assert.Equal(10, reread.Placement.Left);
            Assert.Equal(-5, reread.Placement.Top);
            Assert.Equal("Maximized", reread.Placement.State);
        }

        [Fact]
        public void NullValuesAreSavedAndReadBackAsNull()
        {
            var settings = Open();
            settings.Name = null;
            settings.Data = null;
            settings.Save();

            var reread = Open();
            Assert.Null(reread.Name);
            Assert.Null(reread.Data);
        }

        [Fact]
        public void ValueNeverSetGivesItsDefault()
        {
            var settings = Open();
            settings.Count = 7;
            settings.Save();

            var reread = Open();
            Assert.Equal(7, reread.Count);
            Assert.Equal("unnamed", reread.Name);
            Assert.Equal(Guid.Empty, reread.Id);
            Assert.Null(reread.Recent);
            // Unset values are not written to the file; "unnamed" comes from
            // GetPropertyDefaultValue when reading.
            Assert.DoesNotContain("<Name>", File.ReadAllText(Path.Combine(_folder, "sample.xml")));
        }

        [Fact]
        public void ResetAndResetPropertyGiveTheDefaultsBack()
        {
            var settings = Open();
            settings.Count = 3;
            settings.Name = "kept";
            settings.Ratio = 2.5;
            // Resetting one property sets only Count back to its default (0) and leaves Name
            // alone.
            settings.ResetProperty("Count");
            Assert.Equal(0, settings.Count);
            Assert.Equal("kept", settings.Name);

            settings.ResetAllBut("Name");
            Assert.Equal(0.0, settings.Ratio);
            Assert.Equal("kept", settings.Name);
            settings.Save();

            var reread = Open();
            Assert.Equal(0.0, reread.Ratio);
            Assert.Equal("kept", reread.Name);
            // An unknown property name throws rather than being ignored.
            Assert.Throws<SettingsPropertyNotFoundException>(() => settings.ResetProperty("Missing"));

            // a reset before the settings are read keeps the persisted values of the properties it skips
            var unread = Open();
            unread.ResetAllBut("Name");
            unread.Save();
            // A fresh Open reads the saved file, so this checks what was persisted rather than the
            // instance in memory.
            Assert.Equal("kept", Open().Name);
        }

        [Fact]
        public void CopyFromTakesEveryValueAndAnnouncesTheLoad()
        {
            var source = Open("source.xml");
            source.Count = 5;
            source.Recent = new List<string> { "x" };
            int loaded = 0;
            // The subscription is made before CopyFrom so the single SettingsLoadedEvent it
            // publishes is counted.
            _aggregator.GetEvent<SettingsLoadedEvent>().Subscribe(_ => loaded++);

            var target = Open("target.xml");
            target.Name = "overwritten";
            target.CopyFrom(source);

            Assert.Equal(5, target.Count);
            Assert.Equal(new[] { "x" }, target.Recent);
            // Name was set on the target but never on the source, so CopyFrom brings it back to
            // its default instead of keeping "overwritten".
            Assert.Equal("unnamed", target.Name);
            Assert.Equal(1, loaded);
        }

        [Fact]
        public void ReadOnlyPropertyRefusesAWrite()
        {
            var settings = Open();
            Assert.Throws<SettingsPropertyIsReadOnlyException>(() => settings.Fixed = "changed");
            // The refused write leaves the value at null, since Fixed has no custom default.
            Assert.Null(settings.Fixed);
        }

        [Fact]
        public void ChangeByAnotherInstanceRaisesSettingsChangedExternallyAndReloads()
        {
            var watching = Open();
            // Count is read once, so the watching instance has loaded its values before the other
            // instance writes.
            Assert.Equal(0, watching.Count);
            var changed = new ManualResetEventSlim();
            watching.SettingsChangedExternally += (sender, e) => changed.Set();
            Thread.Sleep(300); // the watcher ignores changes in its first 200 ms

            var writer = Open();
            writer.Count = 9;
            writer.Save();

            Assert.True(changed.Wait(TimeSpan.FromSeconds(10)));
            // The watching instance reloaded the file, so it now sees the other instance's value.
            Assert.Equal(9, watching.Count);
        }

        [Fact]
        public void HandlerThatThrowsIsCalledAgainOnTheNextExternalChange()
        {
            var watching = Open();
            Assert.Equal(0, watching.Count);
            // A semaphore counts each handler call, whereas a reset event would stay set after the
            // first and let the second wait pass early.
            var changed = new SemaphoreSlim(0);
            watching.SettingsChangedExternally += (sender, e) =>
            {
                changed.Release();
                // The handler throws on purpose; the test requires it to be called again on the
                // next change.
                throw new InvalidOperationException("handler failed");
            };
            Thread.Sleep(300); // the watcher ignores changes in its first 200 ms

            var writer = Open();
            writer.Count = 1;
            writer.Save();
            Assert.True(changed.Wait(TimeSpan.FromSeconds(10)));
            // A pause between the two saves, as after the start, so the second change comes as its
            // own event.
            Thread.Sleep(300);
            writer.Count = 2;
            writer.Save();

            Assert.True(changed.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(2, watching.Count);
        }

        [Fact]
        public void SavePublishesSettingsSavedEvent()
        {
            int saved = 0;
            _aggregator.GetEvent<SettingsSavedEvent>().Subscribe(_ => saved++);

            var settings = Open();
            settings.Count = 1;
            settings.Save();

            // One Save publishes exactly one SettingsSavedEvent and creates the file.
            Assert.Equal(1, saved);
            Assert.True(File.Exists(Path.Combine(_folder, "sample.xml")));
        }
    }
}
