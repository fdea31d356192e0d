/*
 * The nested classes mirror a weather JSON payload: root holds a weather list and a main block of
 * temperatures. Their lowercase property names match the JSON keys without mapping attributes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace zalvono.Models
{
    public class WeatherInfo
    {
        public class weather
        {
            public string main { get; set; }
            public string description { get; set; }
            public string icon { get; set; }
        }

        public class main
        {
            public double temp { get; set; }
            public double temp_min { get; set; }
            public double temp_max { get; set; }
        }

        public class root
        {
            /// <summary>
            /// Because weather is a list, a payload with several conditions fills several entries.
            /// </summary>
            public List<weather> weather { get; set; }
            public main main { get; set; }
        }


    }
}
