namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.PropertyBag
{
    using System;
    using System.Linq;

    /// <summary>
    /// The path of an object in a property bag: its segments joined with "/". The empty path is
    /// the bag's root. Two paths are equal when their text is.
    /// </summary>
    public sealed class PropertyPath : IEquatable<PropertyPath>
    {
        private readonly string path;

        private PropertyPath(string path)
        {
            this.path = path ?? string.Empty;
        }

        /// <summary>
        /// Creates a path from its text.
        /// </summary>
        /// <param name="path">The path, its segments joined with "/".</param>
        /// <returns>The path.</returns>
        public static PropertyPath Create(string path)
        {
            return new PropertyPath(path);
        }

        /// <summary>
        /// Creates the path of a child object.
        /// </summary>
        /// <param name="parent">The parent's path; empty for the root.</param>
        /// <param name="child">The child's name.</param>
        /// <returns>The path.</returns>
        public static PropertyPath Create(PropertyPath parent, string child)
        {
            return Create<string>(parent, child);
        }

        /// <summary>
        /// Creates a path by joining segments; empty segments are left out.
        /// </summary>
        /// <typeparam name="T">The segments' type; each segment's text is used.</typeparam>
        /// <param name="segments">The segments.</param>
        /// <returns>The path.</returns>
        public static PropertyPath Create<T>(params T[] segments)
        {
            return new PropertyPath(string.Join("/", segments.Select(s => s?.ToString()).Where(s => !string.IsNullOrEmpty(s))));
        }

        /// <summary>
        /// Gets a value indicating whether the path has more than one segment.
        /// </summary>
        public bool HasChild => path.Contains("/");

        /// <summary>
        /// Gets the path below the first segment; empty when there is none.
        /// </summary>
        public PropertyPath ChildPath => new PropertyPath(HasChild ? path.Substring(path.IndexOf('/') + 1) : null);

        /// <summary>
        /// Tells whether two paths are equal.
        /// </summary>
        /// <param name="left">A path.</param>
        /// <param name="right">The other path.</param>
        /// <returns>Whether their text is equal.</returns>
        public static bool operator ==(PropertyPath left, PropertyPath right)
        {
            return left?.path == right?.path;
        }

        /// <summary>
        /// Tells whether two paths differ.
        /// </summary>
        /// <param name="left">A path.</param>
        /// <param name="right">The other path.</param>
        /// <returns>Whether their text differs.</returns>
        public static bool operator !=(PropertyPath left, PropertyPath right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Converts text to a path.
        /// </summary>
        /// <param name="path">The text.</param>
        public static implicit operator PropertyPath(string path)
        {
            return new PropertyPath(path);
        }

        /// <summary>
        /// Converts a path to its text.
        /// </summary>
        /// <param name="path">The path.</param>
        public static implicit operator string(PropertyPath path)
        {
            return path?.path;
        }

        /// <inheritdoc />
        public bool Equals(PropertyPath other)
        {
            return !(other is null) && other.path == path;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return Equals(obj as PropertyPath);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return path.GetHashCode();
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return path;
        }
    }
}
