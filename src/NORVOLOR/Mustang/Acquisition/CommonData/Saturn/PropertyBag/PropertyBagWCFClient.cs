namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;
    using System.Threading.Tasks;

    using NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag.Protocol.WCF;

    /// <summary>
    /// A device's property bag reached through its service; the service's change notifications
    /// become <see cref="PropertyChanged"/>.
    /// </summary>
    public class PropertyBagWCFClient : IPropertyBag
    {
        private readonly IPropertyBagContractWCF channel;

        /// <summary>
        /// Initialises a new instance of the <see cref="PropertyBagWCFClient" /> class.
        /// </summary>
        /// <param name="channel">The channel to the bag's service.</param>
        public PropertyBagWCFClient(IPropertyBagContractWCF channel)
        {
            this.channel = channel;
        }

        /// <summary>
        /// Raised for each changed object, on <see cref="PropertyBagEventTaskScheduler"/>.
        /// </summary>
        public event EventHandler<PropertyObjectChangedEventArgs> PropertyChanged;

        /// <summary>
        /// Gets or sets the scheduler <see cref="PropertyChanged"/> is raised on; null for the
        /// default scheduler.
        /// </summary>
        public static TaskScheduler PropertyBagEventTaskScheduler { get; set; }

        /// <inheritdoc />
        public T GetValue<T>(PropertyPath path)
        {
            var text = channel.GetValue(path);
            if (text == null)
            {
                return default(T);
            }

            var type = typeof(T);
            if (type.IsEnum)
            {
                return (T)Enum.Parse(type, text);
            }

            if (type == typeof(TimeSpan))
            {
                return (T)(object)TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            }

            if (type == typeof(object))
            {
                return (T)(object)text;
            }

            return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <inheritdoc />
        public void SetValue<T>(PropertyPath path, T value)
        {
            channel.SetValue(path, value is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : value?.ToString());
        }

        /// <inheritdoc />
        public bool Contains(PropertyPath path)
        {
            return channel.Contains(path);
        }

        /// <summary>
        /// Gets the manager of an object.
        /// </summary>
        /// <param name="path">The object's path.</param>
        /// <returns>The manager.</returns>
        public IPropertyObjectManager GetObjectManager(PropertyPath path)
        {
            return new PropertyObjectManager(channel.GetObjectInfo(path));
        }

        /// <summary>
        /// Describes the objects at the top of the bag.
        /// </summary>
        /// <returns>The descriptions.</returns>
        public PropertyObjectInfo[] GetAvailableObjects()
        {
            return channel.GetAvailableObjects(false);
        }

        /// <summary>
        /// Describes every object of the bag.
        /// </summary>
        /// <returns>The descriptions.</returns>
        public IEnumerable<PropertyObjectInfo> GetAvailableObjectsAndDescendants()
        {
            return channel.GetAvailableObjects(true);
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for each change the service told of.
        /// </summary>
        /// <param name="newEvents">The changes: one line "path=value" each.</param>
        public void PropertyBagEvent(string newEvents)
        {
            foreach (var line in (newEvents ?? string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var separator = line.IndexOf('=');
                var args = separator < 0
                    ? new PropertyObjectChangedEventArgs(line, null)
                    : new PropertyObjectChangedEventArgs(line.Substring(0, separator), line.Substring(separator + 1));
                Task.Factory.StartNew(() => PropertyChanged?.Invoke(this, args), CancellationToken.None, TaskCreationOptions.None, PropertyBagEventTaskScheduler ?? TaskScheduler.Default);
            }
        }

        private sealed class PropertyObjectManager : IPropertyObjectManager
        {
            public PropertyObjectManager(PropertyObjectInfo propertyObjectInfo)
            {
                PropertyObjectInfo = propertyObjectInfo;
            }

            public PropertyObjectInfo PropertyObjectInfo { get; }
        }
    }
}
