// Stand-in for the company's server: the HTTP services the phone app calls
// (/Services/<Name>.svc/<route>, JSON), answered from a JSON data file of global parameters,
// employees, jobs, operations, locations and the mobile sessions it has received. The file is read
// and written at each request, so a change made in it while the server runs is seen (that is how
// the office marks a record for the phone: edit its Details and set UpdatePhone to true).
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace CompanyServer
{
    public static class Program
    {
        /// <summary>
        /// dotnet run -- [--data FILE] [--port N]: FILE is the working copy the server reads and
        /// writes; when it does not exist it is made from the shipped company.json.
        /// </summary>
        public static void Main(string[] args)
        {
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "galroto-server", "company.json");
            int port = 9310;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data") data = Path.GetFullPath(args[i + 1]);
                else if (args[i] == "--port") port = int.Parse(args[i + 1]);
            }
            var app = Build(data, port);
            Console.WriteLine("Company server on http://127.0.0.1:" + port + ", data file " + data);
            app.Run();
        }

        public static string ShippedData
        {
            get { return Path.Combine(AppContext.BaseDirectory, "company.json"); }
        }

        /// <summary>
        /// The server bound to 127.0.0.1:port, working on dataFile; not yet started.
        /// </summary>
        public static WebApplication Build(string dataFile, int port)
        {
            if (!File.Exists(dataFile))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(dataFile));
                File.Copy(ShippedData, dataFile);
            }
            var store = new DataFile(dataFile);
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            var app = builder.Build();

            app.MapGet("/Services/GlobalParameters.svc/GetGlobalParameters/", () =>
                Json(store.Read(d => new JsonArray(Items(d, "GlobalParameters").Where(g => Flag(g, "IsActive")).Select(Copy).ToArray()))));

            app.MapGet("/Services/Job.svc/GetJobs/{jobType}/{empId}/{workOnClosedJobs}", (string jobType, int empId, string workOnClosedJobs) =>
                Json(store.Read(d => new JsonArray(EmployeeJobs(d, jobType, empId, bool.Parse(workOnClosedJobs)).Select(Copy).ToArray()))));

            app.MapGet("/Services/Job.svc/GetOneJobByName/{jobName}/{jobType}/{workOnClosedJobs}/{scanned}", (string jobName, string jobType, string workOnClosedJobs, string scanned) =>
                Json(store.Read(d =>
                {
                    var job = Items(d, "Jobs").FirstOrDefault(j => (string)j["Name"] == jobName && (string)j["JobType"] == jobType
                        && (Flag(j, "isActive") || bool.Parse(workOnClosedJobs)));
                    return job == null ? new JsonObject() : Copy(job);
                })));

            app.MapGet("/Services/Operation.svc/GetOperations/{jobType}/{empId}/{workOnClosedOperations}", (string jobType, int empId, string workOnClosedOperations) =>
                Json(store.Read(d => new JsonArray(EmployeeOperations(d, jobType, empId, bool.Parse(workOnClosedOperations)).Select(Copy).ToArray()))));

            app.MapGet("/Services/Operation.svc/GetOperationsByJobId/{jobId}/{empId}/{workOnClosedOperations}", (long jobId, int empId, string workOnClosedOperations) =>
                Json(store.Read(d => new JsonArray(Items(d, "Operations")
                    .Where(o => (long)o["idJob"] == jobId && (Flag(o, "isActive") || bool.Parse(workOnClosedOperations))).Select(Copy).ToArray()))));

            app.MapGet("/Services/Location.svc/GetLocations/{jobType}/{empId}/{workOnClosedOperations}", (string jobType, int empId, string workOnClosedOperations) =>
                Json(store.Read(d =>
                {
                    var locIds = EmployeeOperations(d, jobType, empId, bool.Parse(workOnClosedOperations)).Select(o => (long)o["Loc_IdElretix"]).ToList();
                    return new JsonArray(Items(d, "Locations").Where(l => locIds.Contains((long)l["Loc_IdElretix"])).Select(Copy).ToArray());
                })));

            app.MapGet("/Services/Location.svc/GetLocationsByLocId/{locId}/{scanned}", (long locId, string scanned) =>
                Json(store.Read(d => new JsonArray(Items(d, "Locations").Where(l => (long)l["Loc_IdElretix"] == locId).Select(Copy).ToArray()))));

            app.MapGet("/Services/Employee.svc/GetEmployee/{employeeId}", (string employeeId) =>
                Json(store.Read(d => Copy(Items(d, "Employees").FirstOrDefault(e => (string)e["EmployeeId"] == employeeId)) ?? new JsonObject())));

            app.MapPost("/Services/Employee.svc/UpdateDevicesID", async (HttpRequest request) =>
            {
                var sent = await Body(request);
                return Json(store.Write(d =>
                {
                    var employee = Items(d, "Employees").FirstOrDefault(e => (int)e["Emp_IdElretix"] == (int)sent["Emp_IdElretix"]);
                    if (employee == null) return JsonValue.Create(false);
                    employee["DeviceID1"] = (string)sent["DeviceID1"];
                    employee["DeviceID2"] = (string)sent["DeviceID2"];
                    return JsonValue.Create(true);
                }));
            });

            app.MapPost("/Services/Employee.svc/UpdateLockedStatus", async (HttpRequest request) =>
            {
                var sent = await Body(request);
                return Json(store.Write(d =>
                {
                    var employee = Items(d, "Employees").FirstOrDefault(e => (int)e["Emp_IdElretix"] == (int)sent["Emp_IdElretix"]);
                    if (employee == null) return JsonValue.Create(false);
                    employee["IsLocked"] = (bool)sent["IsLocked"];
                    return JsonValue.Create(true);
                }));
            });

            app.MapPost("/Services/MobileAppAttendanceSession.svc/SaveMobileAppAttendanceSession", async (HttpRequest request) =>
            {
                var sent = (JsonObject)await Body(request);
                return Json(store.Write(d => SaveSession(d, "AttendanceSessions", "ElretixMobileApp_AttSess_Id", "Phone_AttSessId", sent)));
            });

            app.MapPost("/Services/MobileAppJobSession.svc/SaveMobileAppJobSession", async (HttpRequest request) =>
            {
                var sent = (JsonObject)await Body(request);
                return Json(store.Write(d => SaveSession(d, "JobSessions", "ElretixMobileApp_JobSess_Id", "Phone_JobSessId", sent)));
            });

            app.MapGet("/Services/MobileAppAttendanceSession.svc/GetMobileAppAttendanceSession/{prevDate}/{nextDate}/{empId}", (long prevDate, long nextDate, int empId) =>
                Json(store.Read(d => SessionsToUpdate(d, "AttendanceSessions", prevDate, nextDate, empId))));

            app.MapGet("/Services/MobileAppJobSession.svc/GetMobileAppJobSession/{prevDate}/{nextDate}/{empId}", (long prevDate, long nextDate, int empId) =>
                Json(store.Read(d => SessionsToUpdate(d, "JobSessions", prevDate, nextDate, empId))));

            return app;
        }

        #region rules

        /// <summary>
        /// The jobs of that type assigned to the employee; closed ones only when asked for.
        /// </summary>
        static JsonNode[] EmployeeJobs(JsonNode data, string jobType, int empId, bool workOnClosedJobs)
        {
            return Items(data, "Jobs").Where(j => (string)j["JobType"] == jobType
                && j["Employees"].AsArray().Any(e => (int)e == empId)
                && (Flag(j, "isActive") || workOnClosedJobs)).ToArray();
        }

        /// <summary>
        /// The operations of the employee's jobs; closed operations, and those of closed jobs, only
        /// when asked for.
        /// </summary>
        static JsonNode[] EmployeeOperations(JsonNode data, string jobType, int empId, bool workOnClosedOperations)
        {
            var jobs = EmployeeJobs(data, jobType, empId, workOnClosedOperations).Select(j => (long)j["Job_IdElretix"]).ToList();
            return Items(data, "Operations").Where(o => jobs.Contains((long)o["idJob"]) && (Flag(o, "isActive") || workOnClosedOperations)).ToArray();
        }

        /// <summary>
        /// A save naming a server id updates that record; else the record of the same employee and
        /// phone session id; else it is a new record. The answer is the record with its server id.
        /// </summary>
        static JsonNode SaveSession(JsonNode data, string table, string serverId, string phoneId, JsonObject sent)
        {
            var sessions = data[table].AsArray();
            long id = (long)sent[serverId];
            var stored = sessions.FirstOrDefault(s => id > 0 && (long)s[serverId] == id)
                ?? sessions.FirstOrDefault(s => (int)s["Emp_Id"] == (int)sent["Emp_Id"] && (long)s[phoneId] == (long)sent[phoneId]);
            if (stored == null)
            {
                id = sessions.Select(s => (long)s[serverId]).DefaultIfEmpty(0).Max() + 1;
                sessions.Add(sent);
            }
            else
            {
                id = (long)stored[serverId];
                sessions[sessions.IndexOf(stored)] = sent;
            }
            sent[serverId] = id;
            return Copy(sent);
        }

        /// <summary>
        /// The employee's records of the date range that the office marked for the phone, with their
        /// dates as dates (they are kept in ticks, as the phone sends them).
        /// </summary>
        static JsonNode SessionsToUpdate(JsonNode data, string table, long prevDate, long nextDate, int empId)
        {
            var marked = Items(data, table).Where(s => Flag(s, "UpdatePhone") && (int)s["Emp_Id"] == empId
                && (long)s["BaseDate"] >= prevDate && (long)s["BaseDate"] <= nextDate).Select(Copy).ToArray();
            foreach (var session in marked)
            {
                session["BaseDate"] = new DateTime((long)session["BaseDate"]).ToString("s");
                session["ChangedDate"] = new DateTime((long)session["ChangedDate"]).ToString("s");
            }
            return new JsonArray(marked);
        }

        #endregion

        #region plumbing

        static JsonNode[] Items(JsonNode data, string table)
        {
            return data[table].AsArray().ToArray();
        }

        static bool Flag(JsonNode item, string name)
        {
            return item[name] != null && (bool)item[name];
        }

        static JsonNode Copy(JsonNode node)
        {
            return node == null ? null : node.DeepClone();
        }

        static async Task<JsonNode> Body(HttpRequest request)
        {
            return JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync());
        }

        static IResult Json(JsonNode answer)
        {
            return Results.Text(answer.ToJsonString(), "application/json");
        }

        #endregion
    }

    /// <summary>
    /// The data file, read at each request and written back after each change.
    /// </summary>
    class DataFile
    {
        readonly string path;
        readonly object gate = new object();

        public DataFile(string path)
        {
            this.path = path;
        }

        public JsonNode Read(Func<JsonNode, JsonNode> answer)
        {
            lock (gate)
                return answer(JsonNode.Parse(File.ReadAllText(path)));
        }

        public JsonNode Write(Func<JsonNode, JsonNode> change)
        {
            lock (gate)
            {
                var data = JsonNode.Parse(File.ReadAllText(path));
                var answer = change(data);
                File.WriteAllText(path, data.ToJsonString(new System.Text.Json.JsonSerializerOptions { WriteIndented = true }));
                return answer;
            }
        }
    }
}
