using GalroTo.BusinessEntities;
using GalroTo.Helpers;
using GalroTo.Models;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace GalroTo.BusinessLogic
{
    /// <summary>
    /// The employee signed in on this phone: read from the employee web service and kept in the
    /// local SQLite table, with a copy in m_AllEmployee for the offline login.
    /// </summary>
    public class blEmployee
    {
        #region Member Variables

        string sp = string.Empty;
        blExceptionLog ExLog = new blExceptionLog();
        private SQLiteConnection connection = new SQLiteConnection(Path.Combine(DB.Folder, g_enm_DatabaseName.elretix.ToString()), true);
        /// <summary>
        /// Base address of the employee web service, fixed when the object is created.
        /// </summary>
        private string url = Settings.HTTPProtocol + Settings.CompanyServiceIP + ":" + Settings.Port + "/Services/Employee.svc/";

        #endregion Member Variables

        /// <summary>
        /// Null until the first load, and replaced on each reload.
        /// </summary>
        List<beEmployee> m_AllEmployee;

        #region SELECT

        public List<beEmployee> SelectTableEmployee()
        {
            try
            {
                sp = "SelectTableEmployee";
                if (m_AllEmployee == null)
                    m_AllEmployee = new List<beEmployee>();

                m_AllEmployee = connection.Table<beEmployee>().ToList();
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
            return m_AllEmployee;
        }

        /// <summary>
        /// The first cached employee, or a new beEmployee when the cache is empty.
        /// </summary>
        public beEmployee FindFirst()
        {
            if (m_AllEmployee == null || m_AllEmployee.Count == 0)
                return new beEmployee();

            return m_AllEmployee[0];
        }

        /// <summary>
        /// Reloads the cache from the local table as a side effect.
        /// </summary>
        public bool IsTableEmptyAsync()
        {
            return SelectTableEmployee().Count == 0;
        }

        public List<beEmployee> SelectOneTablebeEmployeeAsync(string employeeId)
        {
            m_AllEmployee = SelectTableEmployee().FindAll(beE => string.Equals(beE.EmployeeId, employeeId, StringComparison.OrdinalIgnoreCase));
            return m_AllEmployee;
        }

        public List<beEmployee> SelectOneTablebeEmployeeAsyncById(int empIdElretix)
        {
            m_AllEmployee = SelectTableEmployee().FindAll(beE => beE.Emp_IdElretix == empIdElretix);
            return m_AllEmployee;
        }

        /// <summary>
        /// Offline counterpart of GetEmployeeWebServiceAsync: the employee stored on this phone, or
        /// a new beEmployee. The password is checked by the caller.
        /// </summary>
        public async Task<beEmployee> GetEmployee(string employeeId, string password, bool isActive, bool mobileAppAccess, bool loggedIn)
        {
            SelectOneTablebeEmployeeAsync(employeeId);
            return FindFirst();
        }

        /// <summary>
        /// An unknown employee comes back empty. On failure Settings.Error holds the message and a
        /// new beEmployee is returned.
        /// </summary>
        public async Task<beEmployee> GetEmployeeWebServiceAsync(string employeeId, string password)
        {
            sp = "GetEmployeeWebServiceAsync";
            beEmployee employee = new beEmployee();

            try
            {
                HttpClient client = new HttpClient() { MaxResponseContentBufferSize = 256000 };
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                string json = await client.GetStringAsync(url + "GetEmployee/" + Uri.EscapeDataString(employeeId));

                employee = JsonConvert.DeserializeObject<beEmployee>(json) ?? new beEmployee();
            }
            catch (Exception ex)
            {
                employee = new beEmployee();
                Settings.Error = ex.Message;
                ExLog.HandleException(ex, sp);
            }
            return employee;
        }

        #endregion SELECT

        #region WEB SERVICE UPDATES

        /// <summary>
        /// Stores this phone's device ids on the server's employee; true once the server has them.
        /// </summary>
        public async Task<bool> UpdateDevicesIDWebService(string deviceID1, string deviceID2, string empId)
        {
            beEmployee employee = new beEmployee()
            {
                Emp_IdElretix = Convert.ToInt32(empId),
                DeviceID1 = deviceID1,
                DeviceID2 = deviceID2
            };
            return await PostWebServiceAsync("UpdateDevicesID", employee);
        }

        public async Task<bool> UpdateLockedStatusWebService(beEmployee employee)
        {
            return await PostWebServiceAsync("UpdateLockedStatus", employee);
        }

        private async Task<bool> PostWebServiceAsync(string operation, beEmployee employee)
        {
            sp = operation + "WebService";
            try
            {
                HttpClient client = new HttpClient() { MaxResponseContentBufferSize = 256000 };
                var content = new StringContent(JsonConvert.SerializeObject(employee), Encoding.UTF8, "application/json");
                var response = await client.PostAsync(url + operation, content);
                response.EnsureSuccessStatusCode();

                return JsonConvert.DeserializeObject<bool>(await response.Content.ReadAsStringAsync());
            }
            catch (Exception ex)
            {
                Settings.Error = ex.Message;
                return ExLog.HandleException(ex, sp);
            }
        }

        #endregion WEB SERVICE UPDATES

        #region local device Table

        public bool InsertTablebeemployee(beEmployee employee)
        {
            try
            {
                sp = "InsertTableEmployee";
                connection.Insert(employee);
                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        /// <summary>
        /// An employee read from the server carries the server's ids, so the local row is found by
        /// Emp_IdElretix and keeps its own key.
        /// </summary>
        public bool UpdateTablebeemployee(beEmployee employee)
        {
            try
            {
                sp = "UpdateTableEmployee";
                beEmployee local = SelectTableEmployee().Find(beE => beE.Emp_IdElretix == employee.Emp_IdElretix);
                if (local != null)
                    employee.Emp_Id = local.Emp_Id;

                connection.Update(employee);
                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        #endregion local device Table
    }
}
