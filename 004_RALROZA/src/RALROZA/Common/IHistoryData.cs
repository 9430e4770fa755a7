/*
 * Minimal contract for anything that records when it was created.
 */
using System;

namespace RALROZA.Common;

public interface IHistoryData {
    DateTime CreationDate { get; set; }
}
