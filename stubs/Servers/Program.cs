// Stand-in for the game's web services: one in-memory server on 127.0.0.1 that answers the game's
// *.example hosts (tracking, social, highscores, copy protection, beta access) by Host header and path.
// The game reaches it through http_proxy, so requests come in absolute form; plain requests work too.
// Usage: Servers <port>
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class Program
{
    private static readonly object Sync = new object();
    private static readonly Dictionary<string, string> TrackerIds = new Dictionary<string, string>();
    private static int NextTrackerId = 1;
    private static int NextSessionId = 1;
    private static readonly HashSet<string> SocialActions = new HashSet<string>();
    private static readonly Dictionary<string, Score> BestScores = new Dictionary<string, Score>();
    private static readonly string[] SocialServices = { "FacebookLike", "GooglePlusOne", "TwitterFollow" };

    private class Score
    {
        public string Name;
        public int Points;
        public string Animal;
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8095;
        WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = new string[0] });
        builder.Logging.ClearProviders();
        builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, port));
        WebApplication app = builder.Build();
        app.Run(Handle);
        app.Run();
    }

    private static async Task Handle(HttpContext context)
    {
        Dictionary<string, string> fields = new Dictionary<string, string>();
        foreach (var pair in context.Request.Query)
        {
            fields[pair.Key] = pair.Value.ToString();
        }
        if (context.Request.HasFormContentType)
        {
            foreach (var pair in await context.Request.ReadFormAsync())
            {
                fields[pair.Key] = pair.Value.ToString();
            }
        }
        string host = context.Request.Host.Host.ToLowerInvariant();
        string path = context.Request.Path.Value;
        int status = 200;
        string contentType = "text/plain; charset=utf-8";
        string answer;
        lock (Sync)
        {
            if (host == "tracking.example" && path == "/tracking/UserTracking.php")
            {
                answer = Tracking(fields);
            }
            else if ((host == "social.example" || host == "social-service.example") && path == "/focweb/Social.php")
            {
                answer = Social(context.Request.Method, fields, ref contentType);
            }
            else if (host == "highscores.example" && path == "/focweb/foc_highscore.php")
            {
                answer = Highscores(fields);
            }
            else if (host == "copyprotection.example" && path == "/copy_protection/CopyProtection.php")
            {
                answer = Get(fields, "Service") == "RegisterDevice"
                    ? "Error! The code is not valid for this game."
                    : "Error! This device is not registered.";
                Record("copyprotection " + Get(fields, "Service") + " -> " + answer, fields);
            }
            else if (host == "access.example" && path == "/praccess/praccess.php")
            {
                answer = "false";
                Record("access " + Get(fields, "Service") + " -> " + answer, fields);
            }
            else
            {
                status = 404;
                answer = "Not found";
            }
        }
        context.Response.StatusCode = status;
        context.Response.ContentType = contentType;
        await context.Response.WriteAsync(answer);
    }

    private static string Get(Dictionary<string, string> fields, string name)
    {
        string value;
        return fields.TryGetValue(name, out value) ? value : string.Empty;
    }

    private static void Record(string service, Dictionary<string, string> fields)
    {
        Console.WriteLine(service + " " + string.Join(" ", fields.Where(f => f.Key != "Service").Select(f => f.Key + "=" + f.Value.Replace("\r", " ").Replace("\n", " "))));
    }

    private static string Tracking(Dictionary<string, string> fields)
    {
        string service = Get(fields, "Service");
        string answer;
        switch (service)
        {
            case "UpdateUser":
                string device = Get(fields, "DeviceUID");
                string id;
                if (!TrackerIds.TryGetValue(device, out id))
                {
                    id = (NextTrackerId++).ToString();
                    TrackerIds[device] = id;
                }
                answer = "OK:" + id;
                break;
            case "StartSession":
                answer = "OK:" + (NextSessionId++);
                break;
            case "SessionHeartbeat":
            case "SetSessionData":
            case "SendScreenView":
            case "SendEvent":
            case "EndSession":
                answer = "OK";
                break;
            default:
                return "Error! Unknown service.";
        }
        Record("tracking " + service + " -> " + answer, fields);
        return answer;
    }

    private static string Social(string method, Dictionary<string, string> fields, ref string contentType)
    {
        string device = Get(fields, "DeviceUID");
        string check = Get(fields, "CheckSocialAction");
        if (check.Length > 0)
        {
            return check + ":" + (SocialActions.Contains(device + "|" + check) ? "1" : "0");
        }
        string action = Get(fields, "Action");
        if (action.Length > 0)
        {
            if (!SocialServices.Contains(action) || device.Length == 0)
            {
                return "Error! Unknown action or device.";
            }
            SocialActions.Add(device + "|" + action);
            Record("social " + action, fields);
            return "OK";
        }
        contentType = "text/html; charset=utf-8";
        string name = WebUtility.HtmlEncode(device);
        string links = string.Concat(SocialServices.Select(s => "<li><a href=\"?DeviceUID=" + Uri.EscapeDataString(device) + "&amp;Action=" + s + "\">" + s + "</a></li>"));
        return "<html><body><h1>Fall of Cutie social</h1><p>Device: " + name + "</p><ul>" + links + "</ul></body></html>";
    }

    private static string Highscores(Dictionary<string, string> fields)
    {
        string service = Get(fields, "Service");
        if (service == "SubmitScore")
        {
            string name = Get(fields, "PlayerName").Replace(",", " ").Replace(";", " ");
            string animal = Get(fields, "AnimalName").Replace(",", " ").Replace(";", " ");
            int points;
            if (name.Length == 0 || !int.TryParse(Get(fields, "PlayerScore"), out points))
            {
                return "Error! Missing name or score.";
            }
            Score best;
            if (!BestScores.TryGetValue(name + "|" + animal, out best) || points > best.Points)
            {
                BestScores[name + "|" + animal] = new Score { Name = name, Points = points, Animal = animal };
            }
            Record("highscores SubmitScore", fields);
            return "OK";
        }
        if (service == "GetHighscores")
        {
            string animal = Get(fields, "AnimalName");
            int perPage;
            int offset;
            if (!int.TryParse(Get(fields, "PlayerPerPage"), out perPage) || perPage <= 0)
            {
                perPage = 50;
            }
            int.TryParse(Get(fields, "PageOffset"), out offset);
            List<Score> page = BestScores.Values
                .Where(s => animal.Length == 0 || s.Animal == animal)
                .OrderByDescending(s => s.Points).ThenBy(s => s.Name, StringComparer.Ordinal)
                .Skip(Math.Max(offset, 0)).Take(perPage).ToList();
            if (page.Count == 0)
            {
                return "no data";
            }
            return "OK!" + string.Join(";", page.Select(s => s.Name + "," + s.Points + "," + s.Animal));
        }
        return "Error! Unknown service.";
    }
}
