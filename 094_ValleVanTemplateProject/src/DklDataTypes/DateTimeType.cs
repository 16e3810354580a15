/*
 * Declares an abstract date-time surface with no implementation. It covers component getters, Add
 * methods that return System.DateTime, Age, EndOfMonth, Set overloads, and null/empty state
 * members. A concrete subclass must override every member before it can be instantiated.
 */
using System;

namespace ValleVan.TemplateProject.DklDataTypes
{
    public abstract class DateTimeType
    {
        #region Methods
        
        public abstract int Year();
        public abstract DateTime AddSeconds(int seconds);        
        public abstract DateTime AddHours(int hours);
        public abstract DateTime AddDays(int days);
        public abstract DateTime AddMinutes(int minutes);
        public abstract DateTime AddMonths(int months);
        public abstract DateTime AddYears(int years);
        public abstract int Age();
        /// <summary>
        /// Age has two overloads: one with no argument, and one that takes the date to measure
        /// against.
        /// </summary>
        public abstract int Age(DateTime dateToDiff);
        public abstract DateTime EndOfMonth();        
        public abstract int Day();
        public abstract int DayOfWeek();
        public abstract int Month();
        public abstract int Hour();
        public abstract int Second();
        /// <summary>
        /// Each Set overload adds one trailing component, from year-month-day up to seconds.
        /// </summary>
        public abstract void Set(int year,int month,int day);
        public abstract void Set(int year, int month, int day,int hour);
        public abstract void Set(int year, int month, int day, int hour,int minute);
        public abstract void Set(int year, int month, int day, int hour,int minute,int second);
        /// <summary>
        /// DateTimeType does not inherit BaseType, so it declares these state members itself, and
        /// it has no IsEmpty.
        /// </summary>
        public abstract bool IsNull();
        public abstract bool IsNullOrEmpty();
        public abstract void OldValue();
        public abstract void SetEmpty();
        public abstract void SetNull();
        public abstract override string ToString();
        #endregion
    }
}
