// Stand-in for the SMTP server that SendMail uses: takes mail on port 587 and prints it to stdout
const fs = require('fs');
const { SMTPServer } = require('smtp-server');

new SMTPServer({
    key: fs.readFileSync(__dirname + '/key.pem'),
    cert: fs.readFileSync(__dirname + '/cert.pem'),
    ciphers: 'DEFAULT:@SECLEVEL=0', // the host's SmtpClient speaks TLS 1.0 only
    onAuth: (auth, session, done) => done(null, { user: auth.username }),
    onData: (stream, session, done) => {
        let raw = '';
        stream.on('data', chunk => raw += chunk);
        stream.on('end', () => {
            console.log('MAIL FROM %s USER %s\n%s', session.envelope.mailFrom.address, session.user, raw);
            done();
        });
    }
}).listen(587);
