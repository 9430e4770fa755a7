/*
 * Base model contract that adds an int Id and disposal on top of IModel.
 */
using System;

namespace RALROZA.Common
{
    public interface IBasicModel : IModel, IDisposable
    {
        int Id { get; set; }
    }
}
