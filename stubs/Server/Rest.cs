// Stand-in for the back end of Landatro CSuite: the REST routes of the client's Refit interfaces
// (the IServices.cs set, the one the client builds), answered from the store, and the portal's
// forgot-password page.
using System;
using System.IO;
using System.Linq;
using System.Net;
using ESS.ServerClient.Core.Entities;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Landatro.CSuite.Server
{
    public static class Rest
    {
        public static WebApplication Build(Store store, ChatServer chat, int port)
        {
            var builder = WebApplication.CreateBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            var app = builder.Build();

            // Answers that Refit reads as a JObject come ABP style, inside "result".
            Map(app, store, true, (q, b) => new
            {
                items = store.Users.Where(u => Store.Same(u.Email, Arg(q, b, "emailId")))
                    .Select(u => store.Tenants.First(t => t.Id == u.TenantId))
                    .Select(t => new { TenantId = t.Id, TenantName = t.Name })
            }, "/GetAllTenantsByAsync");

            Map(app, store, true, (q, b) => ValidateUser(store, Arg(q, b, "Email"), Arg(q, b, "Password"), Arg(q, b, "Abp.TenantId", "TeamName")), "/Register/ValidateUser");

            Map(app, store, true, (q, b) =>
            {
                var user = FindUser(store, Arg(q, b, "Email"), Arg(q, b, "TeamName"));
                if (user == null)
                    return "InvalidTeamName";
                if (user.Password != Arg(q, b, "OldPassword"))
                    return "InavalidUserNameAndPassword";
                user.Password = Arg(q, b, "NewPassword");
                return "Success";
            }, "/Register/changepassword");

            Map(app, store, true, (q, b) => new
            {
                items = store.DevicesOf(Arg(q, b, "userId")).Select(d => new
                {
                    d.TenantId, d.DeviceId, d.DeviceName, d.Version, Type = d.DevicePlatform, d.UserId
                })
            }, "/Device/GetUserDevicesAsync");

            Map(app, store, true, (q, b) => b["RemoveDeviceIds"].Values<string>().Select(id => new
            {
                DeviceId = id,
                Status = chat.RemoveDevice(Arg(q, b, "UserId"), id) ? "DeviceRemoved" : "DeviceNotFound"
            }).ToList(), "/Device/UserDeviceRemoveAsync");

            // Answers that Refit reads as their own type come bare.
            Map(app, store, false, (q, b) =>
            {
                var email = Arg(q, b, "Email");
                if (store.Users.Any(u => Store.Same(u.Email, email)))
                    return new { AccountStatus = "Failed" };
                var tenant = store.Tenants.FirstOrDefault(t => Store.Same(t.Name, Arg(q, b, "TeamName", "TenantName"))) ?? store.Tenants[0];
                var user = new User
                {
                    UserId = Guid.NewGuid().ToString("N"), Email = email, Password = Arg(q, b, "Password"), TenantId = tenant.Id,
                    DisplayName = $"{Arg(q, b, "FirstName")} {Arg(q, b, "LastName")}".Trim(), Licence = "valid", DeviceLimit = 3
                };
                store.Users.Add(user);
                return new { AspNetUserID = user.UserId, AccountStatus = "Success" };
            }, "/user/register");

            Map(app, store, false, (q, b) =>
            {
                var user = FindUser(store, Arg(q, b, "Email"), Arg(q, b, "TeamName"));
                if (user != null)
                    Console.WriteLine($"Password reset asked for {user.Email} ({user.UserId})");
                return user != null;
            }, "/user/forgotpwd");

            Map(app, store, false, (q, b) =>
            {
                var user = store.FindUser(Arg(q, b, "UserId"));
                if (user != null)
                    user.Password = Arg(q, b, "Password");
                return user != null;
            }, "/user/resetpassword");

            // The portal's page for a forgotten password, which the app shows in a web view: the reset
            // itself (the mail with its link) is the portal's; the page's link leads back to signing in.
            app.MapGet("/account/forgot-password", async ctx =>
            {
                var email = (string)ctx.Request.Query["Email"];
                bool known;
                lock (store)
                    known = store.Users.Any(u => Store.Same(u.Email, email));
                if (known)
                    Console.WriteLine($"Password reset asked for {email}");
                ctx.Response.ContentType = "text/html";
                await ctx.Response.WriteAsync("<html><body><h1>Forgot password</h1><p>" + WebUtility.HtmlEncode(known
                    ? $"A link to reset your password has been sent to {email}."
                    : $"No account has the e-mail address {email}.") + "</p><a href=\"/account/login\">Back to sign in</a></body></html>");
            });

            return app;
        }

        static object ValidateUser(Store store, string email, string password, string tenant)
        {
            var users = store.Users.Where(u => Store.Same(u.Email, email)).ToList();
            var user = users.FirstOrDefault(u => u.TenantId.ToString() == tenant || Store.Same(TenantName(store, u), tenant));
            var state = users.Count == 0 ? AuthenticateState.InvalidEmailId
                : user == null ? AuthenticateState.TenentIDIsInvalid
                : user.Password != password ? AuthenticateState.InvalidCredentails
                : AuthenticateState.ValidUser;
            return state == AuthenticateState.ValidUser
                ? new { user.UserId, UserName = user.DisplayName, AuthenticateState = state, ServerUrl = store.ChatUrl }
                : new { UserId = (string)null, UserName = (string)null, AuthenticateState = state, ServerUrl = (string)null };
        }

        static User FindUser(Store store, string email, string team)
        {
            return store.Users.FirstOrDefault(u => Store.Same(u.Email, email)
                && (string.IsNullOrEmpty(team) || Store.Same(TenantName(store, u), team) || u.TenantId.ToString() == team));
        }

        static string TenantName(Store store, User user)
        {
            return store.Tenants.First(t => t.Id == user.TenantId).Name;
        }

        /// <summary>
        /// The first of the names found in the query, the headers or the JSON body.
        /// </summary>
        static string Arg(HttpContext ctx, JObject body, params string[] names)
        {
            foreach (var name in names)
            {
                if (ctx.Request.Query.ContainsKey(name))
                    return ctx.Request.Query[name];
                if (ctx.Request.Headers.ContainsKey(name))
                    return ctx.Request.Headers[name];
                var token = body.GetValue(name, StringComparison.OrdinalIgnoreCase);
                if (token != null)
                    return token.ToString();
            }
            return null;
        }

        static void Map(WebApplication app, Store store, bool wrap, Func<HttpContext, JObject, object> handler, string path)
        {
            app.MapMethods(path, new[] { "GET", "POST" }, async ctx =>
            {
                var text = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
                var body = text.TrimStart().StartsWith("{") ? JObject.Parse(text) : new JObject();
                object result;
                lock (store)
                {
                    result = handler(ctx, body);
                }
                ctx.Response.ContentType = "application/json";
                await ctx.Response.WriteAsync(JsonConvert.SerializeObject(wrap ? new { result, success = true } : result, new StringEnumConverter()));
            });
        }
    }
}
