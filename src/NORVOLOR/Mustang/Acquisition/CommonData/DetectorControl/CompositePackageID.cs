namespace NORVOLOR.Mustang.Acquisition.CommonData.DetectorControl
{
    /// <summary>
    /// The detector's package id and serial number, kept by the detector as one text: the package
    /// id, a '-', then the serial number. A package id holds no '-'; a text without one is a
    /// package id alone, so an empty text gives two empty halves.
    /// </summary>
    public static class CompositePackageID
    {
        private const char Separator = '-';

        /// <summary>
        /// Gets the package id from a composite id.
        /// </summary>
        /// <param name="composite">The composite id.</param>
        /// <returns>The package id.</returns>
        public static string PackageId(string composite)
        {
            var text = composite ?? string.Empty;
            var at = text.IndexOf(Separator);
            return at < 0 ? text : text.Substring(0, at);
        }

        /// <summary>
        /// Gets the serial number from a composite id.
        /// </summary>
        /// <param name="composite">The composite id.</param>
        /// <returns>The serial number.</returns>
        public static string DetectorSerialNo(string composite)
        {
            var text = composite ?? string.Empty;
            var at = text.IndexOf(Separator);
            return at < 0 ? string.Empty : text.Substring(at + 1);
        }

        /// <summary>
        /// Makes the composite id of a package id and a serial number.
        /// </summary>
        /// <param name="packageId">The package id.</param>
        /// <param name="serialNo">The serial number.</param>
        /// <returns>The composite id.</returns>
        public static string CompositeID(string packageId, string serialNo)
        {
            return packageId + Separator + serialNo;
        }
    }
}
