/*
 * Pairs an AuthenticationResult from the Active Directory library with an error message text.
 */
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using System;

namespace CalroRa.Models.DTOs
{
    public class AuthenticationResultRespDTO
    {
        public AuthenticationResult AuthenticationResult { get; set; }
        public String ErrorMsg { get; set; }
    }
}
