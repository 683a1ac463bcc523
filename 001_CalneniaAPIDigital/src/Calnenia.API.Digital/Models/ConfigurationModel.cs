using Newtonsoft.Json;

namespace Calnenia.API.Digital.Models
{
    /// <summary>
    /// Configuration file model
    /// </summary>
    public sealed class ConfigurationModel
    {
        /// <summary>
        /// Gets or sets the configuration identifier.
        /// </summary>
        /// <value>
        /// The configuration identifier.
        /// </value>
        public string ConfigId { get; set; }

        /// <summary>
        /// Gets or sets the amount set configuration.
        /// </summary>
        /// <value>
        /// The amount set configuration.
        /// </value>
        public AmountSetConfigurationModel AmountSetConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the cash configuration.
        /// </summary>
        /// <value>
        /// The cash configuration.
        /// </value>
        public CashConfigurationModel CashConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the type configuration.
        /// </summary>
        /// <value>
        /// The type configuration.
        /// </value>
        public TypeConfigurationModel TypeConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the date configuration.
        /// </summary>
        /// <value>
        /// The date configuration.
        /// </value>
        public DateConfigurationModel DateConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the tin configuration.
        /// </summary>
        /// <value>
        /// The tin configuration.
        /// </value>
        public TinConfigurationModel TinConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the vat set configuration.
        /// </summary>
        /// <value>
        /// The vat set configuration.
        /// </value>
        public VatSetFactoryConfigurationModel VatSetFactoryConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the document number configuration.
        /// </summary>
        /// <value>
        /// The document number configuration.
        /// </value>
        public DocNumberConfigurationModel DocNumberConfiguration { get; set; }

        [JsonConstructor]
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationModel"/> class.
        /// </summary>
        /// <param name="configId">The configuration identifier.</param>
        /// <param name="amountSetConfiguration">The amount set configuration.</param>
        /// <param name="cashConfiguration">The cash configuration.</param>
        /// <param name="typeConfiguration">The type configuration.</param>
        /// <param name="dateConfiguration">The date configuration.</param>
        /// <param name="tinConfiguration">The tin configuration.</param>
        /// <param name="vatSetFactoryConfiguration">The vat set configuration.</param>
        /// <param name="docNumberConfiguration">The document number configuration.</param>
        private ConfigurationModel(string configId, AmountSetConfigurationModel amountSetConfiguration,
            CashConfigurationModel cashConfiguration, TypeConfigurationModel typeConfiguration,
            DateConfigurationModel dateConfiguration, TinConfigurationModel tinConfiguration,
            VatSetFactoryConfigurationModel vatSetFactoryConfiguration, DocNumberConfigurationModel docNumberConfiguration)
        {
            ConfigId = configId;
            AmountSetConfiguration = amountSetConfiguration;
            CashConfiguration = cashConfiguration;
            TypeConfiguration = typeConfiguration;
            DateConfiguration = dateConfiguration;
            TinConfiguration = tinConfiguration;
            VatSetFactoryConfiguration = vatSetFactoryConfiguration;
            DocNumberConfiguration = docNumberConfiguration;
        }
    }
}
