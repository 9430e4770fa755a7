/*
 * Publisher identified by Guid and name, together with its ITitleInfo titles.
 */
using System;
using System.Collections.Generic;
using Common.Model;

namespace RALROZA.Common;

public interface IPublisherInfo {
    Guid PublisherRef { get; set; }
    string Name { get; set; }
    IEnumerable<ITitleInfo> Titles { get; set; }
}
