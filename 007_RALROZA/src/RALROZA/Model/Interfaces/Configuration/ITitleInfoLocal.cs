/*
 * Declares a title record that holds local int ids (Id, PublisherId) and Guid references
 * (TitleRef, PublisherRef). It also holds product and master codes, a name, portrait and landscape
 * splash pages as byte arrays, and its IVersionInfoLocal versions.
 */
using System;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface ITitleInfoLocal
    {
        int Id { get; set; }
        int PublisherId { get; set; }
        string ProductCode { get; set; }
        string MasterCode { get; set; }
        Guid TitleRef { get; set; }
        Guid PublisherRef { get; set; }
        byte[] SplashpagePortrait { get; set; }

        byte[] SplashpageLandscape { get; set; }
        IEnumerable<IVersionInfoLocal> Versions { get; set; }
        string TitleName { get; set; }
    }
}
