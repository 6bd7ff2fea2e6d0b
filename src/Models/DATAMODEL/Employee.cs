/*
 * Describes an employee with personal, contact and job details, plus education rows that point
 * back to it by EmployeeId. The two dates display as year-month-day.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MELROREN.Models.DATAMODEL
{
    public class Employee
    {
        public int EmployeeId { get; set; }
        public string Name { get; set; }
        public string Designation { get; set; }
        public string EmployeeCode { get; set; }
        /// <summary>
        /// Only the display changes, for example 2024-03-01; the DateTime itself still carries its
        /// time of day.
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime JoiningDate { get; set; }
        [DisplayFormat(DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime DateOfBirth { get; set; }
        public Gender Gender { get; set; }
        public string BloodGroup { get; set; }
        public string NationalId { get; set; }
        public string MaritalStatus { get; set; }
        public string ContactNumber { get; set; }
        public string Email { get; set; }
        public string EmergencyContact { get; set; }
        public string PresentAddress { get; set; }
        public string PermanentAddress { get; set; }
        public string WorkShifting { get; set; }
        public string EmploymentType { get; set; }
        public string Department { get; set; }
        public bool IsActive { get; set; }
        public string Supervisor { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// Null unless set or loaded; the tests load it with Include("Educations"), and saving an
        /// employee with the list filled also stores its rows.
        /// </summary>
        public List<EmployeeEducation> Educations { get; set; }
    }

    public class EmployeeEducation
    {
        public int EmployeeEducationId { get; set; }
        public int EmployeeId { get; set; }
        public string Degree { get; set; }
        public string Institution { get; set; }
        /// <summary>
        /// Nullable, so a row may leave the year blank; the tests save education rows with every
        /// field empty.
        /// </summary>
        public int? PassingYear { get; set; }
    }
}
