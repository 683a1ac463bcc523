/*
 * Serializable data holder for an activation result: a serial, a list of per-module tokens,
 * several byte-coded fields, a date, a flag and text fields, all settable properties with no logic
 * or validation.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Helpers.Others
{
    [Serializable]
    public class poActivationResponse
    {
        public string                               Serial              { get; set; }
        /// <summary>
        /// Not initialized here, so it stays null until a caller assigns it.
        /// </summary>
        public List<poActivationModuleToken>        Modules             { get; set; }
        public byte                                 RunningMode         { get; set; }
        public byte                                 SubProductId        { get; set; }
        public DateTime                             EndDate             { get; set; }
        /// <summary>
        /// Set separately from EndDate; nothing in this class keeps the two consistent.
        /// </summary>
        public bool                                 Expired             { get; set; }
        public byte                                 Status              { get; set; }
        public string                               ResponseDescription { get; set; }
        public string                               HashKey             { get; set; }
        public string                               LicenseText         { get; set; }
        public string                               ProductCaption      { get; set; }
    }
}
