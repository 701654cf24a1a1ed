/*
 * Pairs an account name with a FileItem; both get-only properties are fixed once the constructor
 * sets them.
 */
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class AddFileItem
    {
        public string Account { get;}
        public FileItem FileItem { get; }

        public AddFileItem(string _account, FileItem _fileitem)
        {
            Account = _account;
            FileItem = _fileitem;
        }
    }
}
