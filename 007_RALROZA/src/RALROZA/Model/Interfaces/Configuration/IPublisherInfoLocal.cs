/*
 * Extends IPublisherInfo with a single settable int Id.
 */
using Common.StoreFront;
using RALROZA.Common;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface IPublisherInfoLocal : IPublisherInfo
    {
        int Id { get; set; }
    }
}
