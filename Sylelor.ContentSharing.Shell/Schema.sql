-- The local store of the client (sylelor.dat). Applied by AppShell when its tables are missing.
CREATE TABLE Properties (Key TEXT PRIMARY KEY, Value TEXT);

-- One contact of an owner: the fields of ObjectContactDevice in their order.
CREATE TABLE Contacts (
    RecordID INTEGER PRIMARY KEY AUTOINCREMENT,
    Owner TEXT, DisplayName TEXT, ContactUserID TEXT COLLATE NOCASE, ZWSRecordID TEXT,
    Email TEXT COLLATE NOCASE, BlockNotification TEXT, Status TEXT, PublicKey TEXT, DeviceGUID TEXT,
    PublicIP TEXT, Port TEXT, NetManagerIP TEXT, NetManagerPort TEXT, LastVisit TEXT,
    IsRegistered TEXT, IsOnline TEXT, PrivateIP TEXT, DeviceName TEXT);

CREATE TABLE Groups (GroupID INTEGER PRIMARY KEY AUTOINCREMENT, Owner TEXT, GroupName TEXT);
CREATE TABLE GroupContacts (GroupID INTEGER, ContactRecordID INTEGER);

-- A shared file or folder. Security: 0 public, 1 hidden, 2 private.
CREATE TABLE Links (
    LocalKey INTEGER PRIMARY KEY AUTOINCREMENT,
    LocalPath TEXT, HashCode TEXT, DisplayName TEXT, Owner TEXT, Modified INTEGER, Created INTEGER,
    FileSize INTEGER, Comment TEXT, Thumbnail BLOB, IsFolder INTEGER, Security INTEGER);

CREATE TABLE MimeTypes (Extension TEXT PRIMARY KEY COLLATE NOCASE, MimeType TEXT);
INSERT INTO MimeTypes (Extension, MimeType) VALUES
    ('.txt', 'text/plain'), ('.htm', 'text/html'), ('.html', 'text/html'), ('.css', 'text/css'),
    ('.xml', 'text/xml'), ('.csv', 'text/csv'), ('.rtf', 'application/rtf'),
    ('.jpg', 'image/jpeg'), ('.jpeg', 'image/jpeg'), ('.gif', 'image/gif'), ('.png', 'image/png'),
    ('.bmp', 'image/bmp'), ('.ico', 'image/x-icon'), ('.tif', 'image/tiff'), ('.tiff', 'image/tiff'),
    ('.pdf', 'application/pdf'), ('.doc', 'application/msword'), ('.xls', 'application/vnd.ms-excel'),
    ('.ppt', 'application/vnd.ms-powerpoint'), ('.zip', 'application/zip'), ('.gz', 'application/gzip'),
    ('.mp3', 'audio/mpeg'), ('.wav', 'audio/wav'), ('.wma', 'audio/x-ms-wma'),
    ('.mpg', 'video/mpeg'), ('.mpeg', 'video/mpeg'), ('.avi', 'video/x-msvideo'), ('.wmv', 'video/x-ms-wmv'),
    ('.mp4', 'video/mp4'), ('.mov', 'video/quicktime'), ('.swf', 'application/x-shockwave-flash'),
    ('.exe', 'application/octet-stream');
