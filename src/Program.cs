/*
 * Hosts Service1 at the configured ServiceAddress, then blocks the main thread forever so that the
 * host stays open.
 */
using System;
using System.Configuration;
using System.ServiceModel.Web;
using System.Threading;

namespace ABHICL_HealthCoreXML
{
    public class Program
    {
        public static void Main()
        {
            Uri address = new Uri(ConfigurationManager.AppSettings["ServiceAddress"]);
            WebServiceHost host = new WebServiceHost(typeof(Service1), address);
            host.Open();
            Console.WriteLine("Serving POST " + address + "/ClaimHistory");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
