// Stand-in for Xamarin.Auth: AccountStore, the accounts saved per service id. They are kept in one JSON file, so they
// outlive the process: the path in the environment variable XAMARIN_AUTH_STORE, else
// <LocalApplicationData>/zentano/accounts.json. Each call reads the file afresh and each change writes it whole.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Xamarin.Auth
{
    public class AccountStore
    {
        private static readonly object _fileGate = new object();

        private readonly string _path;

        private AccountStore(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Xamarin.Auth's Create gives a store backed by the platform's credential storage, the
        /// Keychain on iOS and a password-protected KeyStore on Android. This stub ignores the
        /// platform and writes every property, tokens included, as readable text to the JSON file.
        /// </summary>
        public static AccountStore Create()
        {
            var path = Environment.GetEnvironmentVariable("XAMARIN_AUTH_STORE");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "zentano", "accounts.json");
            }
            return new AccountStore(path);
        }

        public IEnumerable<Account> FindAccountsForService(string serviceId)
        {
            lock (_fileGate)
            {
                return Load().TryGetValue(serviceId, out var accounts)
                    ? accounts.Select(ToAccount).ToList()
                    : new List<Account>();
            }
        }

        // Saving an account whose user name is already stored for the service replaces it.
        public void Save(Account account, string serviceId)
        {
            lock (_fileGate)
            {
                var services = Load();
                if (!services.TryGetValue(serviceId, out var accounts))
                {
                    accounts = new List<StoredAccount>();
                    services[serviceId] = accounts;
                }
                accounts.RemoveAll(x => x.Username == account.Username);
                accounts.Add(new StoredAccount
                {
                    Username = account.Username,
                    Properties = new Dictionary<string, string>(account.Properties),
                });
                Store(services);
            }
        }

        public void Delete(Account account, string serviceId)
        {
            lock (_fileGate)
            {
                var services = Load();
                if (services.TryGetValue(serviceId, out var accounts) && accounts.RemoveAll(x => x.Username == account.Username) > 0)
                {
                    Store(services);
                }
            }
        }

        private Dictionary<string, List<StoredAccount>> Load()
        {
            if (!File.Exists(_path))
            {
                return new Dictionary<string, List<StoredAccount>>();
            }
            return JsonSerializer.Deserialize<Dictionary<string, List<StoredAccount>>>(File.ReadAllText(_path))
                ?? new Dictionary<string, List<StoredAccount>>();
        }

        private void Store(Dictionary<string, List<StoredAccount>> services)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(_path));
            Directory.CreateDirectory(folder);
            File.WriteAllText(_path, JsonSerializer.Serialize(services, new JsonSerializerOptions { WriteIndented = true }));
        }

        private static Account ToAccount(StoredAccount stored)
        {
            var account = new Account { Username = stored.Username };
            foreach (var property in stored.Properties ?? new Dictionary<string, string>())
            {
                account.Properties[property.Key] = property.Value;
            }
            return account;
        }

        private sealed class StoredAccount
        {
            public string Username { get; set; }

            public Dictionary<string, string> Properties { get; set; }
        }
    }
}
