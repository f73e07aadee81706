/*
 * Declares constants of the SslProtocols and SecurityProtocolType enums inside those enums' own
 * namespaces, so any file that imports those namespaces can use the constants without another
 * using directive.
 */
using System.Net;
using System.Security.Authentication;

namespace System.Security.Authentication
{
    public static class SslProtocolsExtensions
    {
        public const SslProtocols Tls12 = SslProtocols.Tls12;
        /// <summary>
        /// Casting the integer gives a valid enum value even if the enum declares no member with
        /// that value.
        /// </summary>
        public const SslProtocols Tls13 = (SslProtocols)12288;
    }
}

namespace System.Net
{
    public static class SecurityProtocolTypeExtensions
    {
        public const System.Net.SecurityProtocolType Tls12 = System.Net.SecurityProtocolType.Tls12;
        public const System.Net.SecurityProtocolType Tls13 = (System.Net.SecurityProtocolType)12288;
    }
}
