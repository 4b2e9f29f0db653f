using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace BelveTro.ControlPanel.BazaPjesama
{
    /// <summary>
    /// JSON dokument s podatkom stane li oznaka (labelFits).
    /// </summary>
    [DataContract]
    internal sealed class LabelInfoDocument
    {
        /// <summary>
        /// Nullable so a document without labelFits reads as null rather than false.
        /// </summary>
        [DataMember(Name = "labelFits")]
        public bool? LabelFits { get; set; }
    }
}
