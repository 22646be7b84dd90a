// Stand-in for the maker's WordPress diagnostics service, which cannot be reached from here.
// It listens on 127.0.0.1 at the port given on its command line and takes what DrateDor's Submit sends:
// POST /wp-json/diagnosis/v1/record, form-urlencoded, with the reading's reports as a JSON array in the
// field "data" and the device's serial in the Authorization header. It keeps each record, prints it as
// one line and answers with it as JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace DiagnosticsServer
{
    static class Program
    {
        const string Route = "/wp-json/diagnosis/v1/record";

        static void Main(string[] args)
        {
            var records = new List<string>();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Listening on http://127.0.0.1:" + args[0] + Route);
            while (true)
            {
                var context = listener.GetContext();
                if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath != Route)
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    continue;
                }
                string form = new StreamReader(context.Request.InputStream).ReadToEnd();
                string record = JsonConvert.SerializeObject(new
                {
                    serial = context.Request.Headers["Authorization"],
                    data = JsonConvert.DeserializeObject<string[]>(HttpUtility.ParseQueryString(form)["data"]),
                });
                records.Add(record);
                Console.WriteLine(record);
                byte[] answer = Encoding.UTF8.GetBytes(record);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }
    }
}
