// Stand-in for the phone platform's store of Application.Properties: a file that keeps each
// value's type, so a bool reads back as a bool.
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace GreetPage.FormsHost
{
    public class PropertiesStore : IDeserializer
    {
        readonly string _path;
        readonly DataContractSerializer _serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        public PropertiesStore(string path)
        {
            _path = path;
        }

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(_path))
            {
                return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>());
            }
            using (var stream = File.OpenRead(_path))
            {
                return Task.FromResult((IDictionary<string, object>)_serializer.ReadObject(stream));
            }
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            using (var stream = File.Create(_path))
            {
                _serializer.WriteObject(stream, new Dictionary<string, object>(properties));
            }
            return Task.CompletedTask;
        }
    }
}
