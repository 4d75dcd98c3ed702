namespace TestKnit.Models
{
    /// <summary>
    /// Models for in app purchasing.
    /// Represents a country in the world, with country code and name parameters.
    /// </summary>
    public class Country
    {
        /// <summary>
        /// Both values are fixed at construction; the properties have no setters, so a Country
        /// never changes afterwards.
        /// </summary>
        public Country(string name, string countryCode)
        {
            Name = name;
            CountryCode = countryCode;
        }

        public string Name { get; }
        public string CountryCode { get; }

    }
}
