/*
 * Carries profile changes: account data (emailAddress, uname, hashedPassword) beside personal and
 * postal fields. Every string and the nullable birthday, gender, minAge and maxAge may be null,
 * unlike PrizeConfirmAction, where gender is a plain Sex.
 */
using System;
using com.jalvaria.core.entities.principal.player;

namespace com.jalvaria.core.dto.app.action
{
    public class ProfileUpdateAction : AbstractAppAction
    {
        public string emailAddress { get; set; }
        public string uname { get; set; }
        public string hashedPassword { get; set; }
        public DateTime? birthday { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string street { get; set; }
        public string number { get; set; }
        public string zipCode { get; set; }
        public string city { get; set; }
        public string country { get; set; }
        public Sex? gender { get; set; }
        public int? minAge { get; set; }
        public int? maxAge { get; set; }
    }
}
