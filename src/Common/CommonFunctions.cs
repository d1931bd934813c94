using System;
using System.Collections.Generic;
using GalroTo.BusinessEntities;
using GalroTo.BusinessLogic;
using GalroTo.Helpers;
using Newtonsoft.Json;
using System.Net.Http;
using GalroTo.Models;

namespace GalroTo.Common
{
    /// <summary>
    /// Shared time-range and date-window checks for attendance and job sessions.
    /// </summary>
    public class CommonFunctions : help
    {

        public void conexion()
        {

        }

        /// <summary>
        /// Returns false as soon as the candidate overlaps a listed session. A listed session is
        /// treated as the candidate itself, and skipped, when its AttSess_Id matches, or its server
        /// AttSess_IdElretix matches. Both sessions need a ClockOut value, or .Value throws.
        /// </summary>
        public bool VerifiedAttSessOverlapping(List<beAttendanceSession> AttendanceList, beAttendanceSession attendanceSession)
        {
            foreach (var item in AttendanceList)
            {
                
                Boolean result = OverlappedRange(item.ClockIn, item.ClockOut.Value, attendanceSession.ClockIn, attendanceSession.ClockOut.Value);
                if (result && (item.AttSess_Id != attendanceSession.AttSess_Id && (item.AttSess_IdElretix != attendanceSession.AttSess_IdElretix || item.AttSess_IdElretix <= 0)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same rule as the attendance check, using job sessions: a listed job counts as the same
        /// record when JobSess_Id, or its server JobSess_IdElretix, matches. Both need a Stop value.
        /// </summary>
        public bool VerifiedJobSessOverlapping(List<beJobSession> JobList, beJobSession jobSession)
        {
            foreach (var item in JobList)
            {

                Boolean result = OverlappedRange(item.Start, item.Stop.Value, jobSession.Start, jobSession.Stop.Value);
                if (result && (item.JobSess_Id != jobSession.JobSess_Id && (item.JobSess_IdElretix != jobSession.JobSess_IdElretix || item.JobSess_IdElretix <= 0)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Ranges are half-open, so a shared boundary is not an overlap. For example, 08:00-12:00
        /// and 12:00-13:00 return false, while 08:00-12:01 and 12:00-13:00 return true.
        /// </summary>
        public Boolean OverlappedRange(DateTime startA, DateTime endA, DateTime startB, DateTime endB)
        {
            if (endA <= startB || endB <= startA)
            {
                return false; // they just touch each other
            }
            else
            {
                return true; // do overlay
            }
        }

        /// <summary>
        /// The anchor day is three days back on Monday. On other days it is the latest weekday on
        /// or before today found by GetPreviousWeekday: Tuesday when today is Sunday, Wednesday on Tuesday,
        /// Thursday on Wednesday, and Friday otherwise. Both bounds are inclusive.
        /// </summary>
        public bool IsValidDate(DateTime date, bool isEndDate)
        {
            DateTime fridayPreviousWeek = new DateTime();
            if(DateTime.Now.DayOfWeek == DayOfWeek.Monday)
            {
                fridayPreviousWeek = DateTime.Today.AddDays(-3);
            }else
            {
                string stringValue = DateTime.Now.DayOfWeek.ToString() == "Sunday"?"2": DateTime.Now.DayOfWeek.ToString() == "Tuesday" ? "3" : DateTime.Now.DayOfWeek.ToString() == "Wednesday" ? "4" : "5";
                DayOfWeek day = (DayOfWeek)int.Parse(stringValue); ;
                fridayPreviousWeek = GetPreviousWeekday(DateTime.Today, day);
            }
            // The window runs from the anchor minus ShowDataDaysBack up to the anchor itself. For
            // example, with ShowDataDaysBack = 7 and an anchor of the 10th, the window is the 3rd
            // to the 10th.
            DateTime applyDate = fridayPreviousWeek.AddDays(Settings.ShowDataDaysBack*-1);
            DateTime LastApplyDate = applyDate.AddDays(Settings.ShowDataDaysBack);
            if (isEndDate)
            {
                // End dates get one extra day, so with the same example the upper bound becomes
                // the 11th.
                LastApplyDate = LastApplyDate.AddDays(1);
            }
            if (date >= applyDate && date <= LastApplyDate)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves date back to the latest given weekday on or before it. For example, today Sunday
        /// and day Tuesday gives a diff of 2 - 7 = -5, the Tuesday before. The time part is dropped.
        /// </summary>
        private DateTime GetPreviousWeekday(DateTime date, DayOfWeek day)
        {
            int diff = day - date.DayOfWeek;
            if ( date.DayOfWeek < day )
            {
                diff = diff - 7;    
            }
            return date.AddDays(diff).Date;
        }
    }
}
