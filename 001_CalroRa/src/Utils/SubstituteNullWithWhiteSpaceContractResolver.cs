using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace CalroRa.Utils
{
    /// <summary>
    /// Reads and writes null string properties as empty text, so server rows with null fields
    /// can be shown and compared without null checks.
    /// </summary>
    public class SubstituteNullWithWhiteSpaceContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);

            if (property.PropertyType == typeof(string) && property.ValueProvider != null)
            {
                property.ValueProvider = new NullToEmptyStringValueProvider(property.ValueProvider);
            }

            return property;
        }

        /// <summary>
        /// Wraps a property's value provider, turning null into "" both ways.
        /// </summary>
        class NullToEmptyStringValueProvider : IValueProvider
        {
            readonly IValueProvider provider;

            public NullToEmptyStringValueProvider(IValueProvider provider)
            {
                this.provider = provider;
            }

            public object GetValue(object target)
            {
                return provider.GetValue(target) ?? "";
            }

            public void SetValue(object target, object value)
            {
                provider.SetValue(target, value ?? "");
            }
        }
    }
}
