/*
 * Disposable basic model that holds a single string Value.
 */
using System;

namespace RALROZA.Common;

public interface IPanModel : IBasicModel, IDisposable {
    string Value { get; set; }

}
