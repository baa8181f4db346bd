// Stand-in for the Dynamics 365 server (OData under /data/, the SYTATIAServices SOAP service, the label script) and for
// the Azure AD sign-in (oauth2 authorize and token) that the app reaches through ConnectionURL and AzureADAuthority.
// It serves HTTPS with a self-signed certificate for localhost made at start, and works on the rows of data.json,
// kept in memory for the run.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace D365
{
    /// <summary>
    /// Builds and starts the server stand-in.
    /// </summary>
    public static class Server
    {
        /// <summary>
        /// The folder holding the PEM of the certificate; a client trusts it with SSL_CERT_DIR=/etc/ssl/certs:&lt;folder&gt;.
        /// </summary>
        public static string CertificateFolder { get; } = Path.Combine(Path.GetTempPath(), "d365-certs");

        /// <summary>
        /// Starts the server on url with the data file dataPath (default: data.json beside the assembly) and returns
        /// the running app. The store is the service <see cref="Store"/>.
        /// </summary>
        public static WebApplication Start(string url, string dataPath = null)
        {
            var store = new Store(dataPath ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
            var builder = WebApplication.CreateBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSingleton(store);
            builder.WebHost.UseUrls(url);
            if (url.StartsWith("https:", StringComparison.OrdinalIgnoreCase))
            {
                var certificate = MakeCertificate(new Uri(url.Replace("*", "localhost").Replace("+", "localhost")).Port);
                builder.WebHost.ConfigureKestrel(k => k.ConfigureHttpsDefaults(h => h.ServerCertificate = certificate));
            }

            var app = builder.Build();
            var signIn = new SignIn(store);
            app.Use(async (context, next) =>
            {
                var path = context.Request.Path;
                if ((path.StartsWithSegments("/data") || path.StartsWithSegments("/soap") || path.StartsWithSegments("/Resources"))
                    && !signIn.IsValid(context.Request.Headers.Authorization.ToString()))
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return;
                }
                await next();
            });
            app.MapGet("/{tenant}/oauth2/authorize", (string tenant, HttpRequest request) => signIn.Authorize(tenant, request));
            app.MapPost("/{tenant}/oauth2/token", (string tenant, HttpRequest request) => signIn.Token(tenant, request));
            app.MapGet("/data/{entitySet}", (string entitySet, HttpRequest request) => OData.Get(store, entitySet, request));
            app.MapPost("/soap/services/SYTATIAServices", (HttpRequest request) => Soap.Post(store, request));
            app.MapGet("/Resources/Labels/SYTATIAMobile.js", (HttpRequest request) => LabelScript(store, request));
            Directions.Map(app);
            app.Start();
            return app;
        }

        /// <summary>
        /// The label script of a language: its last {...} is the flat label object. The language may come JSON-quoted;
        /// an unknown one gives an empty body, so the app retries with another.
        /// </summary>
        static IResult LabelScript(Store store, HttpRequest request)
        {
            var language = request.Query["lng"].ToString().Trim('"');
            var text = new StringBuilder();
            lock (store)
            {
                if (store.Labels(language) is JsonObject labels)
                {
                    text.Append("var SYTATIAMobileLabels = SYTATIAMobileLabels || {};\n");
                    text.Append($"SYTATIAMobileLabels[\"{language}\"] = {labels.ToJsonString()};\n");
                }
            }
            return Results.Text(text.ToString(), "application/javascript", Encoding.UTF8);
        }

        /// <summary>
        /// Makes the self-signed certificate for localhost and writes its PEM into <see cref="CertificateFolder"/>.
        /// </summary>
        static X509Certificate2 MakeCertificate(int port)
        {
            using var key = RSA.Create(2048);
            // A subject of its own (the system's snakeoil certificate for localhost, or one of an earlier run left in
            // the folder, would otherwise share its hash link), and key ids, so that OpenSSL picks this one.
            var id = Convert.ToHexString(RandomNumberGenerator.GetBytes(4));
            var subject = $"CN=localhost, O=D365 stand-in, OU={id}";
            var request = new CertificateRequest(subject, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var keyId = new X509SubjectKeyIdentifierExtension(request.PublicKey, false);
            request.CertificateExtensions.Add(keyId);
            request.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromSubjectKeyIdentifier(keyId));
            var names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            names.AddIpAddress(IPAddress.Loopback);
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));

            Directory.CreateDirectory(CertificateFolder);
            // Servers on a free port (0, as the tests start them) would share one file name, so theirs is named by the subject.
            File.WriteAllText(Path.Combine(CertificateFolder, $"d365-localhost-{(port == 0 ? id : port.ToString())}.pem"), certificate.ExportCertificatePem() + "\n");
            try
            {
                Process.Start(new ProcessStartInfo("openssl", $"rehash \"{CertificateFolder}\"") { RedirectStandardError = true, RedirectStandardOutput = true })?.WaitForExit();
            }
            catch (Exception)
            {
                // Without openssl the folder is not hashed; SSL_CERT_FILE can name the PEM instead.
            }
            Console.WriteLine($"D365 stand-in certificate folder: {CertificateFolder}");
            return certificate;
        }

        /// <summary>
        /// The Azure AD sign-in: authorization codes, and access and refresh tokens signed with a key kept beside the
        /// certificates, so that, as the sign-in service's tokens do, they outlive a restart of the server until they
        /// expire. Any tenant path is served, but ADAL asks login.microsoftonline.com about every authority except
        /// https://host/adfs, so the app's authority is https://localhost:&lt;port&gt;/adfs.
        /// </summary>
        sealed class SignIn
        {
            readonly Store store;
            readonly ConcurrentDictionary<string, string> codes = new();
            readonly byte[] key = TokenKey();

            public SignIn(Store store)
            {
                this.store = store;
            }

            /// <summary>
            /// True for "Bearer &lt;token&gt;" with a token issued here.
            /// </summary>
            public bool IsValid(string authorization)
            {
                return authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && UserOf(authorization.Substring(7).Trim(), "access") != null;
            }

            /// <summary>
            /// Signs in the data file's user and sends the browser back to redirect_uri with a code and the state.
            /// </summary>
            public IResult Authorize(string tenant, HttpRequest request)
            {
                var redirect = request.Query["redirect_uri"].ToString();
                if (string.IsNullOrEmpty(redirect))
                {
                    return Results.BadRequest("redirect_uri is missing.");
                }
                string user;
                lock (store)
                {
                    user = store.Data["signInUser"]?.GetValue<string>();
                }
                var code = NewSecret();
                codes[code] = user;
                var query = $"code={Uri.EscapeDataString(code)}&state={Uri.EscapeDataString(request.Query["state"].ToString())}";
                return Results.Redirect(redirect + (redirect.Contains('?') ? "&" : "?") + query);
            }

            /// <summary>
            /// Answers the authorization_code and refresh_token grants with new tokens and an unsigned id_token.
            /// </summary>
            public async Task<IResult> Token(string tenant, HttpRequest request)
            {
                var form = await request.ReadFormAsync();
                string user = null;
                var grant = form["grant_type"].ToString();
                if (grant == "authorization_code" && codes.TryRemove(form["code"].ToString(), out var codeUser))
                {
                    user = codeUser;
                }
                else if (grant == "refresh_token")
                {
                    user = UserOf(form["refresh_token"].ToString(), "refresh");
                }
                if (user == null)
                {
                    return Results.Json(new { error = "invalid_grant", error_description = "The code or refresh token is not valid." }, statusCode: 400);
                }

                JsonObject person;
                lock (store)
                {
                    person = store.Users().FirstOrDefault(u => string.Equals(Store.Str(u, "Upn"), user, StringComparison.OrdinalIgnoreCase))?.DeepClone().AsObject() ?? new JsonObject();
                }
                var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                var access = Issue("access", user, now + 3600);
                var refresh = Issue("refresh", user, now + 90 * 24 * 3600);
                var claims = new JsonObject
                {
                    ["aud"] = form["client_id"].ToString(),
                    ["iss"] = $"{request.Scheme}://{request.Host}/{tenant}/",
                    ["iat"] = now,
                    ["nbf"] = now,
                    ["exp"] = now + 3600,
                    ["tid"] = tenant,
                    ["oid"] = Store.Str(person, "Oid") ?? Guid.Empty.ToString(),
                    ["sub"] = Store.Str(person, "Oid") ?? Guid.Empty.ToString(),
                    ["upn"] = user,
                    ["unique_name"] = user,
                    ["given_name"] = Store.Str(person, "GivenName"),
                    ["family_name"] = Store.Str(person, "FamilyName"),
                };
                var idToken = Base64Url("{\"typ\":\"JWT\",\"alg\":\"none\"}") + "." + Base64Url(claims.ToJsonString()) + ".";
                var resource = form["resource"].ToString();
                return Results.Json(new JsonObject
                {
                    ["token_type"] = "Bearer",
                    ["access_token"] = access,
                    ["refresh_token"] = refresh,
                    ["expires_in"] = "3600",
                    ["expires_on"] = (now + 3600).ToString(),
                    ["not_before"] = now.ToString(),
                    ["resource"] = resource,
                    ["scope"] = "user_impersonation",
                    ["id_token"] = idToken,
                });
            }

            /// <summary>
            /// The signing key in the certificate folder, made by the first start.
            /// </summary>
            static byte[] TokenKey()
            {
                var path = Path.Combine(CertificateFolder, "d365-token.key");
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(CertificateFolder);
                    File.WriteAllBytes(path, RandomNumberGenerator.GetBytes(32));
                }
                return File.ReadAllBytes(path);
            }

            /// <summary>
            /// A token of the kind for user, valid until expires (Unix seconds): its claims and their signature.
            /// </summary>
            string Issue(string kind, string user, long expires)
            {
                var claims = Base64Url(new JsonObject { ["kind"] = kind, ["user"] = user, ["exp"] = expires, ["jti"] = NewSecret() }.ToJsonString());
                return claims + "." + Signature(claims);
            }

            string Signature(string claims)
            {
                return Base64Url(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(claims)));
            }

            /// <summary>
            /// The user of a token of the kind signed here and not expired, else null.
            /// </summary>
            string UserOf(string token, string kind)
            {
                var parts = token.Split('.');
                if (parts.Length != 2 || parts[1] != Signature(parts[0]))
                {
                    return null;
                }
                var claims = JsonNode.Parse(System.Buffers.Text.Base64Url.DecodeFromChars(parts[0])).AsObject();
                return Store.Str(claims, "kind") == kind && Store.Long(claims, "exp") > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? Store.Str(claims, "user") : null;
            }

            static string NewSecret()
            {
                return Base64Url(RandomNumberGenerator.GetBytes(32));
            }

            static string Base64Url(string text)
            {
                return Base64Url(Encoding.UTF8.GetBytes(text));
            }

            static string Base64Url(byte[] bytes)
            {
                return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }
    }
}
