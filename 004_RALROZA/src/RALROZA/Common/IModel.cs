/*
 * Anything that can write a text form of itself into a shared StringBuilder.
 */
using System.Text;

namespace RALROZA.Common;

public interface IModel {
    void AppendToStringBuilder(StringBuilder sb);
}
